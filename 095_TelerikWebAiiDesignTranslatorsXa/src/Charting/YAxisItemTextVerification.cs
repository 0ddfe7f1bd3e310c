/*
 * Verifies the text of a Y axis item as a string property. The base receives the key "axisyitem2d"
 * and ChartYAxisItem, the same pair as the Y item tick color verification. GetValueByProperty
 * reads Text through the FrameworkElement type, and GetQuickTasks returns the item text quick
 * task.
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
    /// A class that represents the artifact, which defines the YAxisItemTextVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartYAxisItemTextVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisItemTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and control type; the element, expected value and property name are
        /// left unset.
        /// </summary>
        public YAxisItemTextVerification()
            : base("axisyitem2d", typeof(ChartYAxisItem))
        {
        }

        /// <summary>
        /// Passes "YAxis item text" as the description together with the property name.
        /// </summary>
        public YAxisItemTextVerification(FrameworkElement element, object value, string propertyName)
            : base("axisyitem2d", 
                   element,
                   value,
                   typeof(ChartYAxisItem), //we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "YAxis item text")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            ChartYAxisItem axisItem = ControlElement.CastAs<ChartYAxisItem>();
            switch (name)
            {
                case "Text":
                    // The cast to FrameworkElement makes the read use the Text member declared
                    // there rather than one on ChartYAxisItem.
                    return ((FrameworkElement)axisItem).Text;
                default:
                    // Any other name throws an InvalidOperationException that includes it.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisItemTextQuickTask() });
        }
        #endregion
    }
}
