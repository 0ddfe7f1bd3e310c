using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Verifies the Html of content in RadEditor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorTextVerificationDescriptor")]
    [Sentence("Editor text", "Editor text {CompareType} {Text}")]
    public class EditorTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Class Initialization

        /// <summary>
        /// Initialize the TargetsCustomControlType property with the RadEditor type mapping.
        /// </summary>
        public EditorTextVerificationDescriptor() { TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor)); }

        /// <summary>
        /// Initializes a new instance of an EditorTextVerificationDescriptor with the provided parameters
        /// </summary>
        public EditorTextVerificationDescriptor(Element radEditor, string expected, StringCompareType compareType)
            : base("RadEditor", radEditor)
        {
            // Assigns the field, not the property, so no property-changed notification fires
            // during construction.
            text = expected;
            this.CompareType = compareType;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing field for Text. It holds the expected text for the step, not the editor's live
        /// content.
        /// </summary>
        string text;

        /// <summary>
        /// The expected RadEditor text.
        /// </summary>
        [Category("Behavior")]
        [SentenceParam("text?", IsExtractedValue = true)]
        [DataDriven]
        [DataMember(Name = "Text")]
        [Description("The RadEditor text.")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                // The notification name must match the property name, or bound editors will not
                // refresh.
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Returns a string designed to be displayed as descriptive html for this descriptor
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step shows only "text". Other steps include the compare type and the
                // expected text: compare type X with "Hello" gives "text 'X' 'Hello'."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }
                else
                {
                    return string.Format("text '{0}' '{1}'.", this.CompareType.ToString(), this.Text);
                }
            }
        }

        /// <summary>
        /// Returns a failure message
        /// </summary>
        protected override string FailureMessage { get { return "RadEditor text verification failed!"; } }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the RadEditor text
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Text" must match the key Verify reads with GetValue.
            dataStore.Add("Text", ControlElement.As<RadEditor>().Text);
        }

        /// <summary>
        /// Verifies that RadEditor content is correct.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // "actual" is the expected text stored in the step. tempVal is the live text extracted
            // from the editor.
            string actual = this.text;
            string tempVal = dataStore.GetValue<string>("Text");

            // The live value goes first and the expected value second. Swapping them would change
            // the result for any comparison that is not symmetric.
            return new VerificationResult(CompareUtils.StringCompare(tempVal, actual, this.CompareType), FailureMessage);
        }

        /// <summary>
        /// Called when generating automation code.
        /// </summary>
        public override void ToCode()
        {
            // Generated code reads RadEditor.Text, so the name must stay a real RadEditor
            // property.
            ToCode(typeof(RadEditor), "Text");
        }

        /// <summary>
        /// Returns quick tasks to be displayed in the VS designer quick task window.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorTextQuickTask() };
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Provides details for a 'context-aware parameter editor' to be displayed inside Visual Studio when a user is setting up 
        /// parameters for a live (custom) descriptor.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore) { }

        /// <summary>
        /// This notification method gets called immediately after a user changes a paramater's value.
        /// It allows manual coding to take over, and do additional or custom actions based on the new value of a particular parameter.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context) { }

        /// <summary>
        /// This notification method is called immediately after a user loads a particular sentence.
        /// It allows manual coding to take over, and to do additional or custom actions based on the
        /// valus of parameters in the <paramref name="context"/> object.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            //give friendly default values.
            if (context.HasLiveDescriptor)
            {
                //for live descriptors, auto fill parameter values based on the control's current properties.

                if (!context.Params["CompareType"].IsSet)
                {
                    context.Params["CompareType"].Value = this.CompareType;
                }
                // Fills only parameters left unset, so values the user typed are not overwritten.
                if (!context.Params["Text"].IsSet)
                {
                    // Defaults to the editor's current text at the moment the sentence loads.
                    context.Params["Text"].Value = ControlElement.As<RadEditor>().Text;
                }
            }
        }

        #endregion
    }
}
