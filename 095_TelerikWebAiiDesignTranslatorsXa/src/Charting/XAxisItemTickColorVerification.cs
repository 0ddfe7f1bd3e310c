/*
 * Verifies the tick color of an X axis item as a string property. The key "axisxitem2d" and the
 * ChartXAxisItem type go to the base descriptor, and GetValueByProperty returns the live value for
 * the one property name it handles. GetQuickTasks links this verification to its matching quick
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
    /// A class that represents the artifact, which defines the XAxisItemTickColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartXAxisItemTickColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class XAxisItemTickColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and control type; the element, expected value and property name are
        /// left unset.
        /// </summary>
        public XAxisItemTickColorVerification()
            : base("axisxitem2d", typeof(ChartXAxisItem))
        {
        }

        /// <summary>
        /// The last argument, "XAxis item tick color", is the readable description passed to the
        /// base together with the property name.
        /// </summary>
        public XAxisItemTickColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axisxitem2d",
                   element, 
                   value,
                   typeof(ChartXAxisItem),
                   propertyName,
                   "XAxis item tick color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            ChartXAxisItem axisItem = ControlElement.CastAs<ChartXAxisItem>();
            // Only "SelectedAxisTickColorValue" is handled. Any other name, such as "Text", throws
            // an exception with the name shown in brackets.
            switch (name)
            {
                case "SelectedAxisTickColorValue":
                    return axisItem.SelectedAxisTickColorValue;
                default:
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new XAxisItemTickColorQuickTask() });
        }
        #endregion
    }
}
