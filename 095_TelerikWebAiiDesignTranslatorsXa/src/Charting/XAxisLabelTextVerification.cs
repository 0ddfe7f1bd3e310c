/*
 * Verifies the text of an X axis label as a string property. It uses the same "axislabel2d" key
 * and ChartXAxisLabel type as the X label color verification, but it handles the property name
 * "Text". GetQuickTasks returns the matching text quick task.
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
    /// A class that represents the artifact, which defines the XAxisLabelTextVerification 
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartXAxisLabelTextVerification")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is never going to be low class coupling in this class since it 'associates' as much as possible with the actual control type.")]
    public class XAxisLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Sets only the key and the control type; the element, value and property name are given
        /// through the other constructor.
        /// </summary>
        public XAxisLabelTextVerification()
            : base("axislabel2d", typeof(ChartXAxisLabel))
        {
        }

        /// <summary>
        /// Passes "XAxis label text" as the readable description alongside the requested property
        /// name.
        /// </summary>
        public XAxisLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("axislabel2d",
                   element, 
                   value,
                   typeof(ChartXAxisLabel), //we actually need this here for the initial Verify, whereas the translator needs it on design so it can catch the right element
                   propertyName,
                   "XAxis label text")
        {
        }
        #endregion

        #region Overrides
        protected override object GetValueByProperty(string name)
        {
            ChartXAxisLabel label = ControlElement.CastAs<ChartXAxisLabel>();
            switch (name)
            {
                case "Text":
                    // The element is cast to FrameworkElement, so the Text member declared on that
                    // type is read rather than a member of ChartXAxisLabel.
                    return ((FrameworkElement)label).Text;
                default:
                    // Any name other than "Text" throws an exception that names it.
                    throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new XAxisLabelTextQuickTask() });
        }
        #endregion
    }
}
