/*
 * Exposes RadTimeBar to UI automation as a custom control with fixed class name, localized type
 * and help text. In full automation mode, its item status is a serialized list of name/value pairs
 * that begins with the pairs from ListContentControlProperties and then adds 23 of the time bar's
 * period, visible range, zoom, scroll, hover and selection settings. In other modes the
 * framework's default status is returned. No item peers are created here, because the peer derives
 * from FrameworkElementAutomationPeer rather than an items-control peer.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The automation peer for <see cref="RadTimeBar"/>.
    /// </summary>
    public class RadTimeBarAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadTimeBarAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public RadTimeBarAutomationPeer(RadTimeBar owner)
            : base(owner)
        {
        }

        #region Methods

        /// <inheritdoc />
        protected override string GetClassNameCore()
        {
            return "RadTimeBar";
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "time bar";
        }
        /// <inheritdoc />
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom is used because the control is none of the standard automation control types;
            // clients identify it by the class name above.
            return System.Windows.Automation.Peers.AutomationControlType.Custom;
        }

        /// <inheritdoc />
        protected override string GetHelpTextCore()
        {
            return "RadTimeBar";
        }

        /// <inheritdoc />
        sealed protected override string GetItemStatusCore()
        {
            // The custom status is built only in Full mode, and the sealed override prevents
            // derived peers from changing it.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                List<PropertyValuePair> parts = this.GetCustomPropertyValuesCore();
                return parts.Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Each pair is added under the property's own name. The serialized string follows the
        /// order appended here: the inherited content-control pairs first, then the 23 time bar
        /// pairs.
        /// </summary>
        private List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            RadTimeBar owner = this.Owner as RadTimeBar;
            List<PropertyValuePair> parts = owner.ListContentControlProperties();
            if (owner != null)
            {
				// Actual values are listed before the settings they come from, so clients can
				// compare an applied range with the configured one.
				parts.Add(new PropertyValuePair("ActualVisiblePeriodRange", owner.ActualVisiblePeriodRange));
				parts.Add(new PropertyValuePair("ActualMinZoomRange", owner.ActualMinZoomRange));
				parts.Add(new PropertyValuePair("PeriodEnd", owner.PeriodEnd));
				parts.Add(new PropertyValuePair("PeriodStart", owner.PeriodStart));
				parts.Add(new PropertyValuePair("VisiblePeriodEnd", owner.VisiblePeriodEnd));
				parts.Add(new PropertyValuePair("VisiblePeriodStart", owner.VisiblePeriodStart));
				parts.Add(new PropertyValuePair("LargeChange", owner.LargeChange));
				parts.Add(new PropertyValuePair("SmallChange", owner.SmallChange));
				parts.Add(new PropertyValuePair("MinZoomRange", owner.MinZoomRange));
				parts.Add(new PropertyValuePair("MaxZoomRange", owner.MaxZoomRange));
				parts.Add(new PropertyValuePair("ScrollMode", owner.ScrollMode));
				parts.Add(new PropertyValuePair("HoveredPeriod", owner.HoveredPeriod));
				// Both the actual selection bounds and the set SelectionStart and SelectionEnd
				// values are reported, so a client can tell when the applied selection differs
				// from the requested one.
				parts.Add(new PropertyValuePair("ActualSelectionStart", owner.ActualSelectionStart));
				parts.Add(new PropertyValuePair("ActualSelectionEnd", owner.ActualSelectionEnd));
				parts.Add(new PropertyValuePair("SelectionEnd", owner.SelectionEnd));
				parts.Add(new PropertyValuePair("SelectionStart", owner.SelectionStart));
				parts.Add(new PropertyValuePair("MinSelectionRange", owner.MinSelectionRange));
				parts.Add(new PropertyValuePair("MaxSelectionRange", owner.MaxSelectionRange));
				parts.Add(new PropertyValuePair("SelectionTitleFormatString", owner.SelectionTitleFormatString));
				parts.Add(new PropertyValuePair("LeftSelectionIndicatorVisibility", owner.LeftSelectionIndicatorVisibility));
				parts.Add(new PropertyValuePair("RightSelectionIndicatorVisibility", owner.RightSelectionIndicatorVisibility));
				parts.Add(new PropertyValuePair("IsSnapToIntervalEnabled", owner.IsSnapToIntervalEnabled));
				parts.Add(new PropertyValuePair("EnableSparklineVirtualization", owner.EnableSparklineVirtualization));
            }

            return parts;
        }
        #endregion
    }
}
