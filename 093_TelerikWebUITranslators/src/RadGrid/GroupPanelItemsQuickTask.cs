using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// QuickTask used to provide a quick UI access to the GroupPanelItemsVerificationDescriptor descriptor.
    /// </summary>
    public class GroupPanelItemsQuickTask : RadControlQuickTask
    {
        private string groupItems;

        /// <summary> The friendly message used by RadControlQuckTask. </summary>
        protected override string DisplayMessage
        {
            // An empty or null group list reads as "data is not grouped."; otherwise, for example,
            // "data is grouped by Country".
            get { return string.Format("data is {0}.", string.IsNullOrEmpty(groupItems) ? "not grouped" : "grouped by " + groupItems); }
        }

        /// <summary>  Initializes the current quick tasks settings.  </summary>
        public override bool Initialize(Element currentElement)
        {
            // The "RadGridGroupPanel" identifier must match the control name the descriptor is
            // built with, or the task is tied to the wrong locator.
            base.Initialize(currentElement, "RadGridGroupPanel");  //Assign the proper locator(control) identifier for this quick task and take care form invalid element passed.
            RadGridGroupPanelHtmlControl groupPanel = currentElement.As<RadGridGroupPanelHtmlControl>();         //Book keep whatever state we need to display in the DisplayMessage property.
            // The group items are captured once at initialization, so the message and the
            // descriptor show the state at the time the task was offered.
            groupItems = groupPanel.GroupItems;
            return true;
        }

        /// <summary> Return the quick tasks descriptor. </summary>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor is built with the grouping captured at initialization, not with the
            // grouping at the moment the task is chosen.
            return new GroupPanelItemsVerificationDescriptor(ControlElement, groupItems);        //Create and return the descriptor.
        }
    }
}
