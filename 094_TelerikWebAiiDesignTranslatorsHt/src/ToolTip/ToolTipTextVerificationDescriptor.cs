using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a descriptor for an element verification action.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipTextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    [Sentence("Tooltip text", "Verify tooltip text {CompareType} {Text}.")]
    public class ToolTipTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Backing field for Text. It holds the expected tooltip text that the extracted value is
        /// checked against.
        /// </summary>
        private string expectedValue;
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipTextVerificationDescriptor"/> class.
        /// </summary>
        public ToolTipTextVerificationDescriptor()
        {
            // Add predefined tags for native code generation
            TargetsCustomControlTypes.Add(ControlName, typeof (RadToolTip));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipTextVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="radToolTip"></param>
        /// <param name="expected"></param>
        /// <param name="compareType"></param>
        public ToolTipTextVerificationDescriptor(Element radToolTip, string expected, StringCompareType compareType)
            :base(radToolTip)
        {
            // Assigns the field directly, so construction raises no Text change notification.
            expectedValue = expected;
            CompareType = compareType;

            //Add predefined tags for native code generation
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
        }

        /// <summary>
        /// The sentence template uses {Text}, OnSentenceLoad looks up the "Text" parameter, and the
        /// data store uses the "Text" key. The property name and these strings must stay in step.
        /// The DataMember name is the serialized key for saved steps.
        /// </summary>
        [DataMember(Name="Text")]
        [Category("Behavior")]
        [DataDriven]
        [SentenceParam("text?", IsExtractedValue = true)]
        [Description("The text of the ToolTip.")]
        public string Text
        {
            get
            {
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                // The string passed must match the property name so the designer refreshes the
                // right field.
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // While the step is building expected results, only the noun is shown. Otherwise
                // the comparison and value are included.
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }

                // Example: Text "Hello" gives "text '<CompareType>' 'Hello'.". A null or empty
                // Text prints 'empty', which reads the same as the literal text "empty".
                return string.Format("text '{0}' '{1}'.",
                    CompareType,
                    string.IsNullOrEmpty(Text) ? "empty" : Text);
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get { return "RadToolTip text verification failed."; }
        }

        /// <summary>
        /// Extract run-time data from the given element. (e.g. Value of a textbox, Location of an element, 
        /// count of items in a grid....)
        /// This method is called by the translator only if the descriptor need run-time data to for its 
        /// execution. (e.g. Actions or Verifications)
        /// </summary>
        /// <param name="targetHost">This is the host where the target element is available.</param>
        /// <param name="dataStore">Use this to save the extracted data.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Text" must match the one read in Verify. The value is read from the live
            // RadToolTip at extraction time.
            dataStore.Add("Text", ControlElement.As<RadToolTip>().Text);
        }

        /// <summary>
        /// Verifies data previously stored in the given dataContainer.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = Text;
            var actual = dataStore.GetValue<string>("Text");

            // The texts are compared using the chosen CompareType.
            return new VerificationResult(CompareUtils.StringCompare(actual, expected, CompareType), FailureMessage);
        }

        /// <summary>
        /// Provides a list of QuickTasks defined on the given descriptor. The descriptor
        /// must carry data extrancted from the application.
        /// </summary>
        /// <returns>QuickTasks defined on the reciever descriptor.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // This descriptor offers no quick tasks. It returns an empty array rather than null.
            return new IQuickTask[0];
        }

        /// <summary>
        /// Converts a descriptor to native code.
        /// </summary>
        public override void ToCode()
        {
            // Generated code checks RadToolTip.Text against the expected Text value.
            ToCode(typeof(RadToolTip), "Text", "Text");
        }

        #region IExtendedParamEditorInfo Interface implementation

        /// <summary>
        /// This is called right before edit sentence UI is shown to let the driver 
        /// program extra paramater editors. You can use this method to program data 
        /// queries.
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Receives notifcations when a sentence parameter is changed by the user.
        /// Use this to synchronize Descriptor parameters together, or to take action
        /// depending on the state of other parameters.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
            }
        }

        /// <summary>
        /// Called when the descriptor is loaded in the test case editor from a serialized state.
        /// This is an oportunity for the descriptor to set some defaults for the user that change
        /// based on application state at the time of the load.
        /// </summary>
        /// <remarks>Sentences are instances of Descriptors. This is describing the behavior of the
        /// Descriptor specifically in the Sentence context (and not in other uses such as a live
        /// Descriptor or a Task).</remarks>
        public void OnSentenceLoad(Sentence context)
        {
            // Defaults are filled only with a live descriptor, because the Text default reads the
            // tooltip element.
            if (context.HasLiveDescriptor)
            {
                // Values the user already set are kept. Only unset parameters get defaults.
                if (!context.Params["CompareType"].IsSet)
                    context.Params["CompareType"].Value = CompareType;
                if (!context.Params["Text"].IsSet)
                {
                    // The default expected text is the tooltip's current text at load time.
                    var radTooltip = ControlElement.As<RadToolTip>();
                    context.Params["Text"].Value = radTooltip.Text;
                }
            }
        }

        #endregion IExtendedParamEditorInfo Interface implementation
    }
}
