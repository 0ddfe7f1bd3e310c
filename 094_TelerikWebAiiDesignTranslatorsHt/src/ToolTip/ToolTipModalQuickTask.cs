using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a Quick Task which verifies whether tooltip is modal.
    /// </summary>
    public class ToolTipModalQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Modal flag captured once in Initialize. DisplayMessage and GetTask both use this
        /// snapshot rather than re-reading.
        /// </summary>
        private bool modal;

        /// <summary>
        /// Displays the Quick Task message for the control.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("{0} modal.",
                    modal ? "is" : "is not");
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
            modal = radTooltip.Modal;

            // Always true, so this task never declines a tooltip.
            return true;
        }

        /// <summary>
        /// Gets a task that should be performed by clicking on the Quick Task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor expects the tooltip to be modal or not modal, matching what was seen
            // at initialization.
            return new ToolTipStateVerificationDescriptor(ControlElement, ToolTipStateType.Modal, modal);
        }
    }
}
