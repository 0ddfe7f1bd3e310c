using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a Quick Task which verifies whether the tooltip callout is shown.
    /// </summary>
    public class ToolTipShowCalloutQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Callout flag captured once in Initialize. DisplayMessage and GetTask both use this
        /// snapshot rather than re-reading.
        /// </summary>
        private bool showCallout;

        /// <summary>
        /// Displays the Quick Task message for the control.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("callout {0} shown.", showCallout ? "is" : "is not");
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
            showCallout = radTooltip.ShowCallout;

            // Always true, so this task never declines a tooltip.
            return true;
        }

        /// <summary>
        /// Gets a task that should be performed by clicking on the Quick Task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // This builds a behavior check, not a state check like Modal and Visible. It expects
            // the callout flag seen at initialization.
            return new ToolTipBehaviorVerificationDescriptor(ControlElement,
                ToolTipBehaviorType.ShowCallout, showCallout);
        }
    }
}
