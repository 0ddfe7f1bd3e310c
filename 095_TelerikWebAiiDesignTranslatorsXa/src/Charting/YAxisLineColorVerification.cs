/*
 * Verifies the Y axis line color as a string property. The key "axisy2d" and ChartAxisY go to the
 * base, the same pair used by the Y title color and title text verifications. GetValueByProperty
 * reads "SelectedAxisLineColorValue" from the axis, and GetQuickTasks returns the line color quick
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
    /// A class that represents the artifact, which defines the YAxisLineColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartYAxisLineColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisLineColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Only the key and ChartAxisY are set here.
        /// </summary>
        public YAxisLineColorVerification()
            : base("axisy2d", typeof(ChartAxisY))
        {
        }

        /// <summary>
        /// Passes "YAxis line color" as the readable description beside the property name.
        /// </summary>
        public YAxisLineColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axisy2d", 
                   element,
                   value, 
                   typeof(ChartAxisY), //we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "YAxis line color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // The element is viewed as ChartAxisY before the requested name is checked.
            ChartAxisY axis = ControlElement.CastAs<ChartAxisY>();
            switch (name)
            {
                case "SelectedAxisLineColorValue":
                    // Returns the line color as the axis reports it.
                    return axis.SelectedAxisLineColorValue;
                default:
                    // Any other name, such as "TitleText", throws with the name in brackets.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisLineColorQuickTask() });
        }
        #endregion
    }
}
