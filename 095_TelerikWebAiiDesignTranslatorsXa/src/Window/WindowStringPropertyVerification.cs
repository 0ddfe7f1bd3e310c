/*
 * String verification of a window's title. "title" maps to the Title path, GetValueByProperty
 * reads that path from the live window, TitleQuickTask is the only quick task, and "title" is also
 * the default sentence parameter.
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
    [DataContract(Name="RadWindowStringPropertyVerification")]
    [Sentence("Window Text", "{PropertyDescription}{Comparison}{Value}")]
    public class WindowStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type, leaving the element, value
        /// and property name unset.
        /// </summary>
        public WindowStringPropertyVerification() : base("radwindow", typeof(IRadWindow))
        {
        }
        
        public WindowStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radwindow", element, value, typeof(IRadWindow), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TitleQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // "Title" must equal the case label in GetValueByProperty, because any other path
            // throws InvalidOperationException there.
            DescriptionPropertyReference["title"] = "Title";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This is the same "title" key as the map entry above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "title";
        }

        protected override object GetValueByProperty(string name)
        {
            // The window is cast on each call, so the current title is returned, and any name
            // other than "Title" throws with that name in the message.
            IRadWindow radWindow = ControlElement.CastAs<IRadWindow>();
            switch (name)
            {
                case "Title":
                    return radWindow.Title;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }
    }
}
