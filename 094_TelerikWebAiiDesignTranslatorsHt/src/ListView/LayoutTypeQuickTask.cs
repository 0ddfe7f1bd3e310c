using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ListView
{
    /// <summary>
    /// Quick task that shows the list view's current layout and turns it into a layout verification
    /// step.
    /// </summary>
    public class LayoutTypeQuickTask : RadControlQuickTask
    {
        #region Fields

        private PredefinedLayoutType currentLayout;

        #endregion

        #region Properties and Events

        protected override string DisplayMessage
        {
            get 
            {
                // Return your custom text and any other values that will be displayed in your quick task
                return String.Format("ListView layout is '{0}'", currentLayout.ToString());
            }
        }

        #endregion

        /// <summary>
        /// The layout is captured once, at initialization, and both the message and the created
        /// task use that snapshot rather than reading the page again.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // It is very important to call base.Initialize
            base.Initialize(currentElement);

            // Get the control element
            RadListView radListView = ControlElement.As<RadListView>();

            // Read the required information and assign it to the reqired properties/fields
            currentLayout = radListView.CurrentLayout;

            // Always reports success; any failure in reading the control surfaces as an exception
            // instead.
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // return a new instance of our task when requested
            return new LayoutTypeVerificationDescriptor(ControlElement, currentLayout);
        }
    }
}
