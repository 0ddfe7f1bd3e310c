/*
 * Offers a group-name verification for a RadGrid column header, but only when the header reports a
 * non-empty group name. Initialize hands the base the control name "RadGridColumn", reads
 * GroupName from the header wrapper, and its return value decides whether the task is offered.
 * GetTask then wraps the captured name in a CoulumnGroupNameVerificationDescriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class ColumnGroupNameQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        private string groupName;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("group name is '{0}'.", groupName);
            }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            // The control name passed here matches the one the descriptor gives its base, so the
            // task and the step refer to the same control.
            base.Initialize(currentElement, "RadGridColumn");
            GridTableHeader header = ControlElement.As<GridTableHeader>();
            groupName = header.GroupName;
            // Only an exactly empty name hides the task. A null GroupName compares unequal to
            // string.Empty and so still returns true.
            return groupName != string.Empty;
        }

        public override AutomationDescriptor GetTask()
        {
            return new CoulumnGroupNameVerificationDescriptor(ControlElement, groupName);
        }
        #endregion Methods
    }
}
