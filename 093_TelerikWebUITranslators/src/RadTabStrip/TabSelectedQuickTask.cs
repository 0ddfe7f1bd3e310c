/*
 * Captures whether a RadTab is selected, together with its text, and turns them into a
 * TabStateVerificationDescriptor for the Selected state.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    public class TabSelectedQuickTask : RadControlQuickTask
    {
        private bool isSelected;
        private string tabText;

        protected override string DisplayMessage
        {
            // For example, a tab "Home" that is not selected shows "'Home' is not selected".
            get { return string.Format("'{0}' is {1}", tabText, (isSelected) ? "selected" : "not selected"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabStateVerificationDescriptor(ControlElement, TabState.Selected, isSelected, tabText);
        }

        /// <summary>
        /// Passes "Tab" to base.Initialize. It returns true whether or not the tab is selected, and
        /// the captured state becomes the expected value.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "Tab");
            RadTabHtmlControl reg = currentElement.As<RadTabHtmlControl>();

            isSelected = reg.Selected;
            tabText = reg.Text;
            return true;
        }
    }
}
