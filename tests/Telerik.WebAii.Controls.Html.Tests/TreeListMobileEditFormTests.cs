using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // The command bar of a tree list's mobile edit form (046), whose apply button names the page when clicked.
    public partial class WebControlWrappersTests
    {
        private const string TreeListMobileEditFormPage =
            "<html><body><div id='bar' class='rtlCommand'>" +
            "<button class='rtlDone' onclick=\"document.title = 'done'\">Done</button></div>" +
            "</body></html>";

        [Fact]
        public void The_apply_button_of_a_mobile_edit_form_is_clicked_after_a_button_was_put_before_it()
        {
            Open("treelistmobileeditform.html", TreeListMobileEditFormPage);
            TreeListMobileEditForm form = _browser.Find.ById<TreeListMobileEditForm>("bar");
            _browser.Actions.InvokeScript(
                "(function () { var other = document.createElement('button'); other.textContent = 'Other';" +
                " other.onclick = function () { document.title = 'other'; }; document.body.insertBefore(other, document.body.firstChild); })()");

            form.ApplyButtonMobileFormClick();

            Assert.Equal("done", _browser.Actions.InvokeScript("document.title"));
        }
    }
}
