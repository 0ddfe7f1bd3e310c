/*
 * Verifies the Y axis title color as a string. The base gets "axisy2d" and ChartAxisY, while
 * GetValueByProperty views the element as ChartAxisTitle to read the title color, the same
 * approach as the X axis title color verification. GetQuickTasks returns the title color quick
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
    /// A class that represents the artifact, which defines the YAxisTitleColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartYAxisTitleColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class YAxisTitleColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Fixes only the key and ChartAxisY; the element, value and property name come later.
        /// </summary>
        public YAxisTitleColorVerification()
            : base("axisy2d", typeof(ChartAxisY))
        {
        }

        /// <summary>
        /// Passes "YAxis title color" as the description with the property name.
        /// </summary>
        public YAxisTitleColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axisy2d",
                   element,
                   value, 
                   typeof(ChartAxisY), //we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "YAxis title color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // ChartAxisTitle is used here even though ChartAxisY is the type given to the base.
            ChartAxisTitle title = ControlElement.CastAs<ChartAxisTitle>();
            switch (name)
            {
                case "SelectedAxisTitleColorValue":
                    // Returns the title color as the control reports it.
                    return title.SelectedAxisTitleColorValue;
                default:
                    // Names other than "SelectedAxisTitleColorValue" throw with the name in
                    // brackets.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new YAxisTitleColorQuickTask() });
        }
        #endregion
    }
}
