using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a Quick Task which checks the ToolTip target control id.
    /// </summary>
    public class ToolTipTargetControlIdQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Target control id captured in Initialize and used by both DisplayMessage and GetTask.
        /// </summary>
        private string targetId;

        /// <summary>
        /// Displays the Quick Task message for the control.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("target control has id '{0}'.", targetId);
            }
        }

        /// <summary>
        /// Initializes the Quick Task for the specified element.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // ControlElement is read right after this, so the base initialization must run first.
            base.Initialize(currentElement);

	        var radTooltip = ControlElement.As<RadToolTip>();
            targetId = radTooltip.TargetControlId;

	        // Unlike the other tooltip tasks, this one declines when the id is null or empty.
	        // GetTask therefore never sees an empty id from a successful initialization.
	        return !string.IsNullOrEmpty(targetId);
        }

        /// <summary>
        /// Gets a task that should be performed by clicking on the Quick Task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The new descriptor expects the id captured at initialization.
            return new ToolTipTargetControlIdVerificationDescriptor(ControlElement, targetId);
        }
    }
}
