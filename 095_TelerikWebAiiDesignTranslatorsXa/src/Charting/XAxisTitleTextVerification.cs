/*
 * Verifies the X axis title text as a string property. It uses the key "axisx2d" and ChartAxisX,
 * the same pair as the X line color and title color verifications. GetValueByProperty reads
 * TitleText directly from the axis element, so no separate title element is needed. GetQuickTasks
 * returns the matching quick task.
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
    /// A class that represents the artifact, which defines the XAxisTitleTextVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartXAxisTitleTextVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class XAxisTitleTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and control type.
        /// </summary>
        public XAxisTitleTextVerification()
            : base("axisx2d", typeof(ChartAxisX))
        {
        }

        /// <summary>
        /// "XAxis title text" is forwarded as the description beside the property name.
        /// </summary>
        public XAxisTitleTextVerification(FrameworkElement element, object value, string propertyName)
            : base("axisx2d",
                   element, 
                   value, 
                   typeof(ChartAxisX), //we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "XAxis title text")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            // The title text is read from the axis itself, unlike the title color, which uses
            // ChartAxisTitle.
            ChartAxisX label = ControlElement.CastAs<ChartAxisX>();
            switch (name)
            {
                // Only "TitleText" is accepted; any other name, such as "Text", throws with the
                // name in brackets.
                case "TitleText":
                    return label.TitleText;
                default:
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new XAxisTitleTextQuickTask() });
        }
        #endregion
    }
}
