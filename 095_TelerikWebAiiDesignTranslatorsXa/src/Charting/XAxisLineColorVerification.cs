/*
 * Verifies the line color of the X axis as a string. The key "axisx2d" and ChartAxisX go to the
 * base descriptor; the X axis title color and title text verifications use the same key and type.
 * GetValueByProperty reads the color from the axis by name, and GetQuickTasks returns the line
 * color quick task.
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
    /// A class that represents the artifact, which defines the XAxisLineColorVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartXAxisLineColorVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class XAxisLineColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Fixes only the key and the ChartAxisX type; everything else stays unset.
        /// </summary>
        public XAxisLineColorVerification()
            : base("axisx2d", typeof(ChartAxisX))
        {
        }

        /// <summary>
        /// "XAxis line color" is the description passed to the base along with the property name.
        /// </summary>
        public XAxisLineColorVerification(FrameworkElement element, object value, string propertyName)
            : base("axisx2d", 
                   element,
                   value, 
                   typeof(ChartAxisX), //we actually need this here for the initial verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "XAxis line color")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            ChartAxisX axis = ControlElement.CastAs<ChartAxisX>();
            switch (name)
            {
                // The only accepted name is "SelectedAxisLineColorValue"; the axis color is
                // returned as read from the control.
                case "SelectedAxisLineColorValue":
                    return axis.SelectedAxisLineColorValue;
                // Any other name, for example "TitleText", is rejected with an
                // InvalidOperationException.
                default:
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new XAxisLineColorQuickTask() });
        }
        #endregion
    }
}
