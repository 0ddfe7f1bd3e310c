/*
 * Offers a quick verification of whether a grid allows selecting several rows at once. Initialize
 * reads the setting once from the live grid, and the message and the generated verification both
 * use that captured value.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class AllowMultiRowSelectionQuickTask : RadControlQuickTask
    {
        private bool isAllowed;


        public override bool Initialize(Element currentElement)
        {
            // Unlike the other quick tasks here, no control name is passed.
            base.Initialize(currentElement);
            RadGridHtmlControl grid = currentElement.As<RadGridHtmlControl>();
            this.isAllowed = grid.AllowMultiRowSelection;

            return true;
        }


        protected override string DisplayMessage
        {
            get
            {
                return String.Format("multi-row selection {0} allowed.", isAllowed ? "is" : "is not");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The shared row selection descriptor is told to check the Multiple selection type,
            // with the captured value as the expectation.
            return new AllowRowSelectionVerificationDescriptor(ControlElement, SelectionType.Multiple, isAllowed);
        }
    }
}
