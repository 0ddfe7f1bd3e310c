using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="ChartAxis3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class ChartAxis3DAutomationPeer : FrameworkElementAutomationPeer
    {
        public ChartAxis3DAutomationPeer(ChartAxis3D owner)
            : base(owner)
        { }

        internal virtual List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            ChartAxis3D chartAxis = this.Owner as ChartAxis3D;
            // Starts from the shared control properties; the axis-specific pairs below are
            // appended after them, so their order in the serialized status is fixed.
            List<PropertyValuePair> valuePairs = chartAxis.ListControlProperties();
            if (chartAxis != null)
            {
                valuePairs.Add(new PropertyValuePair("ShowLabels", chartAxis.ShowLabels));
                valuePairs.Add(new PropertyValuePair("LabelInterval", chartAxis.LabelInterval));
                valuePairs.Add(new PropertyValuePair("Title", chartAxis.Title));
                valuePairs.Add(new PropertyValuePair("MajorTickLength", chartAxis.MajorTickLength));
                valuePairs.Add(new PropertyValuePair("PlotMode", chartAxis.PlotMode));
            }

            return valuePairs;
        }
        
        /// <inheritdoc />
        protected override string GetClassNameCore()
        {
            // Reports the runtime type name, so derived axes show their own class name without
            // overriding this.
            return this.Owner.GetType().Name;
        }
        
        /// <inheritdoc />
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }
        
        /// <inheritdoc />
        protected sealed override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Advanced || AutomationManager.AutomationMode == AutomationMode.Full)
            {
                // In advanced or full mode the item status carries the serialized property list, so
                // UI automation tools can read axis settings without other patterns.
                List<PropertyValuePair> kvps = GetCustomPropertyValuesCore();
                return kvps.Serialize();
            }

            // Outside these modes the default item status is reported and no properties are
            // gathered.
            return base.GetItemStatusCore();
        }

        protected override string GetHelpTextCore()
        {
            return "ChartAxis3D";
        }
    }
}
