/*
 * Double-valued verification of a window's size and position. Six descriptions map to six property
 * paths, GetValueByProperty answers each from the live window, and six quick tasks are offered.
 * The default sentence parameter is "actual width". Extending it means adding both a map entry and
 * a matching case label, because unmatched paths throw.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Calendar;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    [Serializable]
    [DataContract(Name="RadWindowDoublePropertyVerification")]
    [Sentence("Window Settings", "{PropertyDescription}{Comparison}{Value}")]
    public class WindowDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public WindowDoublePropertyVerification() : base("radwindow", typeof(IRadWindow))
        {
        }
        
        /// <summary>
        /// The caller's property name picks one of the six cases in GetValueByProperty.
        /// </summary>
        public WindowDoublePropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radwindow", element, value, typeof(IRadWindow), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new WidthQuickTask(), new HeightQuickTask(), new TopQuickTask(), new LeftQuickTask(), new TopOffsetQuickTask(), new LeftOffsetQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are user-facing texts with spaces, and values are path strings without them;
            // for example, "top offset" maps to "TopOffset", which must equal a case label below.
            DescriptionPropertyReference["actual width"] = "ActualWidth";
            DescriptionPropertyReference["actual height"] = "ActualHeight";
            DescriptionPropertyReference["top"] = "Top";
            DescriptionPropertyReference["left"] = "Left";
            DescriptionPropertyReference["top offset"] = "TopOffset";
            DescriptionPropertyReference["left offset"] = "LeftOffset";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // "actual width" is a map key, so the default lines up with ActualWidth.
            DefaultSentenceLoadParameters["PropertyDescription"] = "actual width";
        }

        protected override object GetValueByProperty(string name)
        {
            // The element is cast again on every call, so each case reads the window's current
            // value.
            IRadWindow radWindow = ControlElement.CastAs<IRadWindow>();
            switch (name)
            {
                case "ActualWidth":
                    // ActualWidth and ActualHeight are read through the IFrameworkElement
                    // interface cast. Top, Left and the two offsets come from IRadWindow itself.
                    return ((ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement)radWindow).ActualWidth;
                case "ActualHeight":
                    return ((ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement)radWindow).ActualHeight;
                case "Top":
                    return radWindow.Top;
                case "Left":
                    return radWindow.Left;
                case "TopOffset":
                    return radWindow.TopOffset;
                case "LeftOffset":
                    return radWindow.LeftOffset;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }
    }
}
