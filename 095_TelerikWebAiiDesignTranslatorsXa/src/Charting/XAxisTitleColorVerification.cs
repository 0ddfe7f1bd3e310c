/*
 * Verifies the color of the X axis title as a string. The base descriptor receives "axisx2d" and
 * ChartAxisX, the same pair as the X line color verification, while GetValueByProperty views the
 * element as ChartAxisTitle to read the title color. GetQuickTasks returns the title color quick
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
    /// A class that represents the artifact, which defines the XAxisTitleColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartXAxisTitleColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class XAxisTitleColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Only the key and ChartAxisX are set; the element, value and property name come from the
        /// other constructor.
        /// </summary>
        public XAxisTitleColorVerification()
            : base("axisx2d", typeof(ChartAxisX))
        {
        }

        /// <summary>
        /// Passes "XAxis title color" as the readable description together with the property name.
        /// </summary>
        public XAxisTitleColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axisx2d", 
                   element, 
                   value, 
                   typeof(ChartAxisX), //we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "XAxis title color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // The element is viewed as ChartAxisTitle here, although ChartAxisX is the type given
            // to the base.
            ChartAxisTitle title = ControlElement.CastAs<ChartAxisTitle>();
            switch (name)
            {
                case "SelectedAxisTitleColorValue":
                    return title.SelectedAxisTitleColorValue;
                // Any name except "SelectedAxisTitleColorValue" raises an exception that names it.
                default:
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new XAxisTitleColorQuickTask() });
        }
        #endregion
    }
}
