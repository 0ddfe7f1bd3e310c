/*
 * Drives a Telerik Blazor window through script run against its element. Script supplies the title
 * text and the maximized and minimized state, and presses the close, maximize, minimize and
 * restore icons. Each action clicks the first element carrying the matching icon class.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Window
{
    public class TelerikBlazorWindow : TelerikBlazorContainerControlBase
    {
        public TelerikBlazorWindow()
        {
        }

        public TelerikBlazorWindow(Element element) : base(element)
        {

        }

        public string Title
        {
            get
            {
                return GetValue<string>("getElementsByClassName('k-window-title')[0].textContent.trim()");
            }
        }

        /// <summary>
        /// Wraps an expression in a function that receives the window element's first child as
        /// element and returns false if the expression throws.
        /// </summary>
        private string FormatTitleBarElementScript(string evaluation)
        {
            return
$@"(function(element) {{
    try {{
        return {evaluation};
    }} catch (ex) {{
        return false;
    }}
}})({ClientSideLocator}.children[0])";
        }

        public bool IsWindowMaximized
        {
            get
            {
                // Maximized when that child has exactly one minimize icon and no maximize icon; if
                // there is no such child, the lookup throws and the result reads as false.
                var script = FormatTitleBarElementScript("element.getElementsByClassName('k-i-window-minimize').length == 1 && element.getElementsByClassName('k-i-window-maximize').length == 0");
                return OwnerBrowser.Actions.InvokeScript<bool>(script);
            }
        }

        public bool IsWindowMinimized
        {
            get
            {
                // Minimized is inferred from child count alone: the window element has fewer than
                // two children.
                return GetValue<bool>("children.length < 2");
            }
        }

        public void Close()
        {
            CallMethod("getElementsByClassName('k-i-close')[0].click()");
        }

        public void Maximize()
        {
            CallMethod("getElementsByClassName('k-i-window-maximize')[0].click()");
        }

        public void Minimize()
        {
            CallMethod("getElementsByClassName('k-i-window-minimize')[0].click()");
        }

        public void Restore()
        {
            CallMethod("getElementsByClassName('k-i-window-restore')[0].click()");
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorWindowConstants.WindowFindExpression);
        }
    }
}
