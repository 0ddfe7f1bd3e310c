/*
 * Reports a 3D linear axis to UI Automation, appending label format, desired tick count, tick
 * origin, minimum, maximum and major step to the base axis property list. The help text and the
 * localized control type are fixed strings.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="LinearAxis3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class LinearAxis3DAutomationPeer : ChartAxis3DAutomationPeer
    {
        public LinearAxis3DAutomationPeer(LinearAxis3D owner)
            : base(owner)
	    {
        }

        /// <summary>
        /// The linear entries come after the base axis entries. If the owner is not a LinearAxis3D,
        /// only the base list is returned.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> valuePairs = base.GetCustomPropertyValuesCore();
            LinearAxis3D linearAxis = this.Owner as LinearAxis3D;
            if (linearAxis != null)
            {
                valuePairs.Add(new PropertyValuePair("LabelFormat", linearAxis.LabelFormat));
                valuePairs.Add(new PropertyValuePair("DesiredTickCount", linearAxis.DesiredTickCount));
                valuePairs.Add(new PropertyValuePair("TickOrigin", linearAxis.TickOrigin));
                valuePairs.Add(new PropertyValuePair("Minimum", linearAxis.Minimum));
                valuePairs.Add(new PropertyValuePair("Maximum", linearAxis.Maximum));
                valuePairs.Add(new PropertyValuePair("MajorStep", linearAxis.MajorStep));
            }

            return valuePairs;
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "linear axis 3D";
        }

        protected override string GetHelpTextCore()
        {
            return "LinearAxis3D";
        }
    }
}
