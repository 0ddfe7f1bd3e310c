/*
 * Verifies the color of a Y axis label as a string property. It shares the key "axislabel2d" with
 * the X label verifications, and the ChartYAxisLabel type passed to the base is what differs.
 * GetValueByProperty reads the label color by name, and GetQuickTasks returns the Y label color
 * quick task.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// A class that represents the artifact, which defines the YAxisLabelColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartYAxisLabelColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisLabelColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and ChartYAxisLabel; the element, value and property name stay unset.
        /// </summary>
        public YAxisLabelColorVerification()
            : base("axislabel2d", typeof(ChartYAxisLabel))
        {
        }

        /// <summary>
        /// Passes "YAxis label color" as the description alongside the property name.
        /// </summary>
        public YAxisLabelColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axislabel2d",
                  element,
                  value, 
                  typeof(ChartYAxisLabel),//we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                  propertyName,
                  "YAxis label color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // The cast runs before the name is checked, so it happens for rejected names too.
            ChartYAxisLabel label = ControlElement.CastAs<ChartYAxisLabel>();
            switch (name)
            {
                case "SelectedAxisLabelColorValue":
                    // Returns the label color exactly as the control reports it.
                    return label.SelectedAxisLabelColorValue;
                default:
                    // Any other name raises InvalidOperationException naming it.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisLabelColorQuickTask() });
        }
        #endregion
    }
}
