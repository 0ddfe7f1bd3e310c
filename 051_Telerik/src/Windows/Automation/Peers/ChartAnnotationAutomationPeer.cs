using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for any annotation of <see cref="RadChartBase"/>.
    /// </summary>
    public class ChartAnnotationAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartAnnotationAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ChartAnnotationAutomationPeer(ChartAnnotation owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Assumes the owner is a ChartAnnotation. With any other owner, the cast gives null and
        /// the call throws.
        /// </summary>
        internal virtual List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            ChartAnnotation annotation = this.Owner as ChartAnnotation;
            List<PropertyValuePair> pairs = annotation.ListControlProperties();

            return pairs;
        }

        /// <summary>
        /// Gets the name of the class that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The class name.
        /// </returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets a human-readable string that describes the type of the annotation that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The localized control type.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            string name = this.Owner.GetType().Name;
            // Inserts a space before each capital that begins a word. For example,
            // "CartesianMarkedZoneAnnotation" becomes "cartesian marked zone annotation" after
            // trimming and lowercasing.
            name = Regex.Replace(name, @"((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", @" $1");
            return name.Trim().ToLower();
        }

        /// <summary>
        /// Gets the control type of the element that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The control type.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets a string that communicates the visual status of the <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The string that contains the <see cref="P:System.Windows.Automation.AutomationProperties.ItemStatus" /> that is returned by the <see cref="M:System.Windows.Automation.AutomationProperties.GetItemStatus(System.Windows.DependencyObject)" /> method.
        /// </returns>
        protected sealed override string GetItemStatusCore()
        {
            // In advanced mode the status always carries the detailed property values of the control.
            if (AutomationManager.AutomationMode == AutomationMode.Advanced)
            {
                // This is a virtual call, so derived peers add their own pairs to this list.
                List<PropertyValuePair> customPropertyValues = this.GetCustomPropertyValuesCore();
                return customPropertyValues.Serialize();
            }
            return base.GetItemStatusCore();
        }
    }
}
