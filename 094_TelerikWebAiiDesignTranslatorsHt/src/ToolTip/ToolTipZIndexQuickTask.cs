using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a Quick Task which represents ToolTip ZIndex.
    /// </summary>
    public class ToolTipZIndexQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Z-index captured once in Initialize. DisplayMessage and GetTask both use this snapshot
        /// rather than re-reading.
        /// </summary>
        private int index;

        /// <summary>
        /// Displays the Quick Task message for the control.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("z-index value is '{0}'.",
                index);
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
            index = radTooltip.ZIndex;

            // Always true, so this task never declines a tooltip.
            return true;
        }

        /// <summary>
        /// Gets a task that should be performed by clicking on the Quick Task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The new descriptor expects the z-index captured at initialization.
            return new ToolTipZIndexVerificationDescriptor(ControlElement, index);
        }
    }
}
