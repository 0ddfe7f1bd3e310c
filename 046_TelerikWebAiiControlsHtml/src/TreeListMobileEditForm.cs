using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps the command bar of the tree list's mobile edit form. Each button is found by a class
    /// fragment inside this div, and its absence throws InvalidOperationException.
    /// </summary>
    public class TreeListMobileEditForm : HtmlDiv
    {
        private HtmlFindExpression editItemLocator;
        
        public TreeListMobileEditForm()
        {
            InitializeEditItemLocator();
        }

        public TreeListMobileEditForm(Element element)
            : base(element)
        {
            InitializeEditItemLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return editItemLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Resolves the client object by this div's own ID, so the div must carry the id of
                // a client component.
                return string.Format("$find('{0}')",
                    ID);
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                // The boolean result is ignored here; only an exception from validation is
                // reported through AssignFailed and rethrown.
                ValidateControl();
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Clicks the cancel button of the mobile form in the tree list.
        /// </summary>
        public void CancelButtonMobileFormClick()
        {            
            // ByCustom returns the first descendant whose class contains the fragment. A class
            // such as "rtlCancelX" would also match.
            HtmlControl element = Find.ByCustom(button => button.CssClassAttributeValue.Contains("rtlCancel")).As<HtmlButton>();

            if (element == null)
            {
                throw new InvalidOperationException("Cancel button of mobile edit form is not available!");
            }

            element.MouseClick();
        }

        /// <summary>
        /// Clicks the apply changes button of the mobile form in the tree list.
        /// </summary>
        public void ApplyButtonMobileFormClick()
        {
            // Reloads the DOM before the apply button is found, so the click acts on current markup.
            Refresh();
            HtmlControl element = Find.ByCustom(button => button.CssClassAttributeValue.Contains("rtlDone")).As<HtmlButton>();

            if (element == null)
            {
                throw new InvalidOperationException("Apply button of mobile edit form is not available!");
            }

            element.MouseClick();
        }

        /// <summary>
        /// Clicks the back button of the mobile form in the tree list.
        /// </summary>
        public void BackButtonMobileFormClick()
        {
            HtmlControl element = Find.ByCustom(button => button.CssClassAttributeValue.Contains("rtlBack")).As<HtmlButton>();

            if (element == null)
            {
                throw new InvalidOperationException("Back button of mobile edit form is not available!");
            }

            element.MouseClick();
        }

        /// <summary>
        /// Opens the reorder columns menu of the mobile form in the tree list.
        /// </summary>
        public void OpenColumnsReorderMenuButtonMobileFormClick()
        {
            HtmlControl element = Find.ByCustom(button => button.CssClassAttributeValue.Contains("rtlMenu")).As<HtmlButton>();

            if (element == null)
            {
                throw new InvalidOperationException("Columns reorder button of mobile edit form is not available!");
            }

            element.MouseClick();
        }

        /// <summary>
        /// Clicks the export button of the mobile form in the tree list.
        /// </summary>
        public void ExportToClick()
        {
            HtmlControl element = Find.ByCustom(button => button.CssClassAttributeValue.Contains("rtlExport")).As<HtmlButton>();

            if (element == null)
            {
                throw new InvalidOperationException("Export to button is not available!");
            }

            element.MouseClick();
        }

        private void InitializeEditItemLocator()
        {
            // Matches a div whose class contains "rtlCommand" and excludes "rtlCommandCell", which
            // also contains that fragment.
            editItemLocator = new HtmlFindExpression(
                "class=~rtlCommand",
                "tagname=div",
                "class=!rtlCommandCell");
        }
    }
}
