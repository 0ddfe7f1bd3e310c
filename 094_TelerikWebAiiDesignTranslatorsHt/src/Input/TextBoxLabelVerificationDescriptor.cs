/*
 * Serializable string-comparison step for the LabelMessage of a RadTextBox. The recorded label
 * becomes the LabelMessage property. ExtractData stores the live label under the "LabelMessage"
 * key, Verify compares that stored text with the bound LabelMessage property through
 * GenerateVerificationResult, and ToCode emits matching code. The comparison kind comes from the
 * inherited CompareType, which also appears in the description.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using InputControl = Telerik.WebAii.Controls.Html.RadTextBox;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// Defines an Verification Descriptor for verifying the value of the LabelMessage property of the RadTextBox.
    /// </summary>
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TextBoxLabelVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class TextBoxLabelVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region Members

        /// <summary>
        /// Backing field for LabelMessage; it holds the expected label text.
        /// </summary>
        private string label;

        #endregion

        #region Constructor(s)
        
        /// <summary>
        /// Recording constructor. It stores the expected label and maps ControlName to the
        /// RadTextBox wrapper.
        /// </summary>
        public TextBoxLabelVerificationDescriptor(Element input, string label)
            : base("RadTextBox", input)
        {
            this.label = label;
            TargetsCustomControlTypes.Add(ControlName, typeof(InputControl));
        }

        /// <summary>
        /// Leaves label null until the LabelMessage setter assigns it.
        /// </summary>
        public TextBoxLabelVerificationDescriptor()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The textbox label message.
        /// </summary>
        [Category("Behavior"), DataDriven()]
        [SentenceParam("", IsExtractedValue = true)]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "LabelMessage")]
        [Description("The TextBox label message.")]
        public string LabelMessage
        {
            get { return label; }
            set
            {
                label = value;
                // Raises a change notification using the property name, so listeners see the new
                // expected label.
                OnPropertyChanged("LabelMessage");
            }
        }

        #endregion

        #region Protected Members

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // Extraction steps use only the short noun phrase.
                    return "built-in label message";
                }

                // CompareType is wrapped in single quotes by char concatenation. For example, with
                // the label Name the text reads: built-in label message '<compare type>' 'Name'.
                return string.Format("built-in label message {0} '{1}'.", '\'' + CompareType.ToString() + '\'', LabelMessage);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Fixed text; it does not include either label.
                return "RadTextBox: label message verification failed!";
            }
        }

        #endregion

        #region Public Methods

        public override IQuickTask[] GetQuickTasks()
        {
            // Links the descriptor back to the quick task that creates it.
            return new IQuickTask[] { new TextBoxLabelQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live label from the control rather than the LabelMessage property.
            dataStore.Add("LabelMessage", ControlElement.As<InputControl>().LabelMessage);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The key must match the "LabelMessage" key that ExtractData writes.
            string expected = dataStore.GetValue<string>("LabelMessage");
            // BindData resolves this descriptor's LabelMessage, which is marked DataDriven.
            string actual = BindData<string>("LabelMessage");

            return GenerateVerificationResult(expected, actual);
        }

        public override void ToCode()
        {
            // Both name arguments are "LabelMessage", the name the control and this descriptor
            // share for the label.
            ToCode(typeof(InputControl), "LabelMessage", "LabelMessage");
        }

        #endregion
        
    }
}
