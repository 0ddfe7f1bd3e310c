/*
 * Verifies the Y axis title text as a string property. The base receives the key "axisy2d" and
 * ChartAxisY, and GetValueByProperty reads TitleText directly from the axis element. GetQuickTasks
 * links this verification to its title text quick task.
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
    /// A class that represents the artifact, which defines the YAxisTitleTextVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name="RadChartYAxisTitleTextVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisTitleTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks 
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and control type; the element, expected value and property name stay
        /// unset.
        /// </summary>
        public YAxisTitleTextVerification()
            : base("axisy2d", typeof(ChartAxisY))
        {
        }

        /// <summary>
        /// "YAxis title text" is the readable description passed with the property name.
        /// </summary>
        public YAxisTitleTextVerification(FrameworkElement element, object value, string propertyName)
            : base("axisy2d",
                   element,
                   value, 
                   typeof(ChartAxisY),
                   propertyName,
                   "YAxis title text")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // The title text is read from the axis itself, not from a ChartAxisTitle as the title
            // color verification does.
            ChartAxisY label = ControlElement.CastAs<ChartAxisY>();
            switch (name)
            {
                case "TitleText":
                    return label.TitleText;
                // Any name other than "TitleText" throws an InvalidOperationException that names
                // it.
                default:
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Each call returns a new array holding one quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisTitleTextQuickTask() });
        }
        #endregion
    }
}
