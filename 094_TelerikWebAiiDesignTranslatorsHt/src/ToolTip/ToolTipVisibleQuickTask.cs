using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a Quick Task which verifies whether tooltip is visible.
    /// </summary>
    public class ToolTipVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Visibility captured once in Initialize. DisplayMessage and GetTask both use this
        /// snapshot rather than re-reading.
        /// </summary>
        private bool visible;

        /// <summary>
        /// Displays the Quick Task message for the control.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("{0} visible.",
                    visible ? "is" : "is not");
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
            visible = radTooltip.Visible;

            // Always true, so a hidden tooltip still gets an "is not visible" check.
            return true;
        }

        /// <summary>
        /// Gets a task that should be performed by clicking on the Quick Task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor expects the tooltip to be visible or not visible, matching what was
            // seen at initialization.
            return new ToolTipStateVerificationDescriptor(ControlElement, ToolTipStateType.Visible, visible);
        }
    }
}
