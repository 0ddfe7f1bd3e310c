/*
 * Verification descriptor for string properties of a docking auto-hide area. Its sentence template
 * joins a property description, a comparison and a value. The overrides map the phrase "header
 * title" to the HeaderTitle property and make that phrase the default description. At run time,
 * GetValueByProperty rereads the title from the live element.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    [Serializable]
    [DataContract(Name = "RadDockingAutoHideAreaPropertyVerification")]
    [Sentence("AutoHide Text", "{PropertyDescription}{Comparison}{Value}")]
    public class AutoHideAreaStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public AutoHideAreaStringPropertyVerification()
            :
            base("autohidearea", typeof(AutoHideArea))
        { }

        public AutoHideAreaStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            :
            base("autohidearea", element, value, typeof(AutoHideArea), propertyName, propertyDescription)
        { }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AutoHideAreaPaneHeaderTitleQuickTask() };
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps the phrase "header title" to HeaderTitle, the only property name that
            // GetValueByProperty handles.
            this.DescriptionPropertyReference["header title"] = "HeaderTitle";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Default phrase for the {PropertyDescription} slot of the Sentence template.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "header title";
        }

        /// <summary>
        /// Any name other than "HeaderTitle" throws InvalidOperationException naming the property.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            AutoHideArea autoHideArea = this.ControlElement.CastAs<AutoHideArea>();

            switch (name)
            {
                case "HeaderTitle":
                    return autoHideArea.HeaderTitle;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion //Overrides
    }
}
