using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a Quick Task which checks whether tooltip show mode is as expected.
    /// </summary>
    public class ToolTipShowModeQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Show mode captured once in Initialize. DisplayMessage and GetTask both use this snapshot
        /// rather than re-reading.
        /// </summary>
        private ToolTipShowMode mode;

        /// <summary>
        /// Displays the Quick Task message for the control.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("show mode is '{0}'.",
                mode.ToString());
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
            mode = radTooltip.ShowMode;

            // Always true, so this task never declines a tooltip.
            return true;
        }

        /// <summary>
        /// Gets a task that should be performed by clicking on the Quick Task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The new descriptor expects the show mode seen at initialization.
            return new ToolTipShowModeVerificationDescriptor(ControlElement, mode);
        }
    }
}
