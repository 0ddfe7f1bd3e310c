/*
 * Verifies the color of the Y axis minor ticks as a string. The base receives the key
 * "horizontalminortick2d" and ChartYAxisMinorTicks; the X axis counterpart uses
 * "verticalminortick2d". GetValueByProperty handles "SelectedAxisTickColorValue", the same name as
 * the item tick verifications, but reads it from the minor ticks element. GetQuickTasks returns
 * the matching quick task.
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
    /// A class that represents the artifact, which defines the YAxisMinorTicksColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartYAxisMinorTicksColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisMinorTicksColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and control type; the element, expected value and property name are
        /// left unset.
        /// </summary>
        public YAxisMinorTicksColorVerification()
            : base("horizontalminortick2d", typeof(ChartYAxisMinorTicks))
        {
        }

        /// <summary>
        /// "YAxis minor ticks color" is forwarded as the description with the property name.
        /// </summary>
        public YAxisMinorTicksColorVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalminortick2d", 
                   element,
                   value, 
                   typeof(ChartYAxisMinorTicks), //we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "YAxis minor ticks color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // The element is cast to ChartYAxisMinorTicks first, so the cast runs even when the
            // name is then rejected.
            ChartYAxisMinorTicks ticks = ControlElement.CastAs<ChartYAxisMinorTicks>();
            switch (name)
            {
                case "SelectedAxisTickColorValue":
                    // Returns the tick color string as the control reports it.
                    return ticks.SelectedAxisTickColorValue;
                default:
                    // Any other name raises InvalidOperationException with that name in the
                    // message.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisMinorTicksColorQuickTask() });
        }
        #endregion
    }
}
