/*
 * Verifies the tick color of a Y axis item as a string. The key "axisyitem2d" and ChartYAxisItem
 * go to the base, matching the Y item text verification. GetValueByProperty handles
 * "SelectedAxisTickColorValue", the same name used by the X item and minor tick verifications, and
 * GetQuickTasks returns the tick color quick task.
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
    /// A class that represents the artifact, which defines the YAxisItemTickColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartYAxisItemTickColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisItemTickColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Fixes only the key and control type; the other settings come from the second
        /// constructor.
        /// </summary>
        public YAxisItemTickColorVerification()
            : base("axisyitem2d", typeof(ChartYAxisItem))
        {
        }

        /// <summary>
        /// "YAxis item tick color" is the readable description handed to the base with the property
        /// name.
        /// </summary>
        public YAxisItemTickColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axisyitem2d", 
                   element,
                   value,
                   typeof(ChartYAxisItem),//we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "YAxis item tick color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            ChartYAxisItem axisItem = ControlElement.CastAs<ChartYAxisItem>();
            switch (name)
            {
                // The color is read from the element viewed as ChartYAxisItem.
                case "SelectedAxisTickColorValue":
                    return axisItem.SelectedAxisTickColorValue;
                // A name other than "SelectedAxisTickColorValue", such as "Text", throws with the
                // name in brackets.
                default:
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Returns a new single-element array on each call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisItemTickColorQuickTask() });
        }
        #endregion
    }
}
