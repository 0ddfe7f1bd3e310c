/*
 * Verifies the color of the X axis minor ticks as a string property. The base gets the key
 * "verticalminortick2d" and the ChartXAxisMinorTicks type; the Y axis version uses
 * "horizontalminortick2d". GetValueByProperty accepts the same property name as the item tick
 * verifications, "SelectedAxisTickColorValue", but reads it from the minor ticks element.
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
    /// A class that represents the artifact, which defines the XAxisMinorTicksColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartXAxisMinorTicksColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class XAxisMinorTicksColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets the key and control type only; the element, expected value and property name remain
        /// unset.
        /// </summary>
        public XAxisMinorTicksColorVerification()
            : base("verticalminortick2d", typeof(ChartXAxisMinorTicks))
        {
        }

        /// <summary>
        /// The description "XAxis minor ticks color" accompanies the property name into the base.
        /// </summary>
        public XAxisMinorTicksColorVerification(FrameworkElement element, object value, string propertyName)
            : base("verticalminortick2d", 
                   element,
                   value,
                   typeof(ChartXAxisMinorTicks),
                   propertyName,
                   "XAxis minor ticks color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            ChartXAxisMinorTicks ticks = ControlElement.CastAs<ChartXAxisMinorTicks>();
            switch (name)
            {
                // This name matches the one handled by the axis item tick verifications; the
                // element type read here is what differs.
                case "SelectedAxisTickColorValue":
                    return ticks.SelectedAxisTickColorValue;
                // Unknown names throw with the name in brackets.
                default:
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new XAxisMinorTicksColorQuickTask() });
        }
        #endregion
    }
}
