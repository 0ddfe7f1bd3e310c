/*
 * Verifies the color of an X axis label as a string property. The base descriptor receives the key
 * "axislabel2d" and the ChartXAxisLabel type, and GetValueByProperty reads the color from the
 * current element by name. The Y axis label verifications use the same key with ChartYAxisLabel,
 * so the type argument is what separates the two axes.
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
    /// A class that represents the artifact, which defines the XAxisLabelColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartXAxisLabelColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class XAxisLabelColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Only the key and control type are fixed here; the element, expected value and property
        /// name stay unset.
        /// </summary>
        public XAxisLabelColorVerification()
            : base("axislabel2d", typeof(ChartXAxisLabel))
        {
        }

        public XAxisLabelColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axislabel2d",
                   element, 
                   value,
                   typeof(ChartXAxisLabel), //we actualy need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "XAxis label color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // The cast happens before the switch, so it runs even for a name that is then
            // rejected.
            ChartXAxisLabel label = ControlElement.CastAs<ChartXAxisLabel>();
            switch (name)
            {
                case "SelectedAxisLabelColorValue":
                    return label.SelectedAxisLabelColorValue;
                default:
                    // An unknown name raises InvalidOperationException with the name in brackets
                    // instead of returning null.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Each call builds a new array holding one quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new XAxisLabelColorQuickTask() });
        }
        #endregion
    }
}
