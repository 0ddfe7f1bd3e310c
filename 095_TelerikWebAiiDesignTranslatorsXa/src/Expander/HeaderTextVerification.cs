/*
 * Verifies at run time that a RadExpander's header text compares as expected with a recorded
 * string. The Sentence attribute lays out the step as property description, comparison and value.
 * The two Initialize overrides map the wording "header text" to the HeaderText property and make
 * it the default description. GetValueByProperty reads the live HeaderText for the base string
 * comparison, and GetQuickTasks offers HeaderTextQuickTask.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    [Serializable]
    [DataContract(Name = "RadExpanderHeaderTextVerification")]
    [Sentence("Expander Text", "{PropertyDescription}{Comparison}{Value}")]
    public class HeaderTextVerification : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HeaderTextVerification() : base("radexpander", typeof(RadExpander))
        {
        }

        /// <summary>
        /// The description is fixed to "header text" here, so it matches the key registered in
        /// InitializeDescriptionPropertyReference.
        /// </summary>
        public HeaderTextVerification(FrameworkElement element, object value, string propertyName)
            : base("radexpander", element, value, typeof(RadExpander), propertyName, "header text")
        {
        }

        #region IQuickTasks Members
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HeaderTextQuickTask() };
        }
        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps the visible wording back to a property name. The key must equal the description
            // text exactly: "header text" resolves to "HeaderText".
            DescriptionPropertyReference["header text"] = "HeaderText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "header text";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadExpander expander = ControlElement.CastAs<IRadExpander>();
            switch (name)
            {
                case "HeaderText":
                    return expander.HeaderText;
                default:
                    // Any name other than "HeaderText" throws InvalidOperationException.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
