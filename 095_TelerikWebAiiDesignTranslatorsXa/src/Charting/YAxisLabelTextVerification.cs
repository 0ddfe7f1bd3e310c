/*
 * Verifies the text of a Y axis label as a string. It uses the "axislabel2d" key with the
 * ChartYAxisLabel type, so it differs from the X label text verification only in the type and the
 * description. GetValueByProperty accepts "Text" and reads it through FrameworkElement, and
 * GetQuickTasks returns the matching quick task.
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
    /// A class that represents the artifact, which defines the YAxisLabelTextVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartYAxisLabelTextVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and control type; everything else comes from the other constructor.
        /// </summary>
        public YAxisLabelTextVerification()
            : base("axislabel2d", typeof(ChartYAxisLabel))
        {
        }

        /// <summary>
        /// "YAxis label text" is the description passed to the base with the property name.
        /// </summary>
        public YAxisLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("axislabel2d",
                   element,
                   value, 
                   typeof(ChartYAxisLabel),//we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "YAxis label text")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            ChartYAxisLabel label = ControlElement.CastAs<ChartYAxisLabel>();
            switch (name)
            {
                case "Text":
                    // The cast to FrameworkElement selects the Text member declared on that type.
                    return ((FrameworkElement)label).Text;
                default:
                    // Names other than "Text" throw an exception that includes the name in
                    // brackets.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisLabelTextQuickTask() });
        }
        #endregion
    }
}
