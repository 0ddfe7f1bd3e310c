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
    /// Verifies the Html of selection in RadEditor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorSelectionHtmlVerificationDescriptor")]
    [Sentence("Editor selected Html", "The selected html of Editor {CompareType} {SelectionHtml}")]
    public class EditorSelectionHtmlVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Class Initialization

        /// <summary>
        /// Initialize the TargetsCustomControlType property with the RadEditor type mapping.
        /// </summary>
        public EditorSelectionHtmlVerificationDescriptor() { TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor)); }

        /// <summary>
        /// Initializes a new instance of an EditorSelectionHtmlVerificationDescriptor with the provided parameters
        /// </summary>
        public EditorSelectionHtmlVerificationDescriptor(Element radEditor, string expected, StringCompareType compareType)
            : base("RadEditor", radEditor)
        {
            // Assigns the field, not the property, so no property-changed notification fires while
            // the step is being built.
            selectionHtml = expected;
            this.CompareType = compareType;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing field for SelectionHtml. It holds the expected value recorded for the step, not
        /// the editor's live selection.
        /// </summary>
        private string selectionHtml;

        /// <summary>
        /// The expected selection html.
        /// </summary>
        [DataMember(Name = "SelectionHtml")]
        [Description("Selected Html in RadEditor")]
        [Category("Behavior")]
        [DataDriven]
        [SentenceParam("selection html?", IsExtractedValue = true)]
        public string SelectionHtml
        {
            get { return selectionHtml; }
            set
            {
                selectionHtml = value;
                // The name passed here must match the property name exactly, or bound editors will
                // not refresh.
                OnPropertyChanged("SelectionHtml");
            }
        }

        /// <summary>
        /// Returns a string designed to be displayed as descriptive html for this descriptor
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step shows only the subject. Other steps add the compare type and
                // the expected value: compare type X with "<b>hi</b>" gives "selection html 'X'
                // '<b>hi</b>'."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "selection html";
                }
                else
                {
                    return string.Format("selection html '{0}' '{1}'.", this.CompareType.ToString(), this.SelectionHtml);
                }
            }
        }

        /// <summary>
        /// Returns a failure message
        /// </summary>
        protected override string FailureMessage { get { return "RadEditor selection html verification failed!"; } }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the RadEditor selection html
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "SelectionHtml" must stay the same as the one Verify reads back, or Verify
            // cannot find the extracted value.
            dataStore.Add("SelectionHtml", ControlElement.As<RadEditor>().SelectionHtml);
        }

        /// <summary>
        /// Verifies that RadEditor selection html is correct.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = this.SelectionHtml;
            string actual = dataStore.GetValue<string>("SelectionHtml");

            // The live value goes first and the expected value second. Keep that order, since any
            // comparison type that is not symmetric depends on it.
            return new VerificationResult(CompareUtils.StringCompare(actual, expected, this.CompareType), FailureMessage);
        }

        /// <summary>
        /// Called when generating automation code.
        /// </summary>
        public override void ToCode()
        {
            // The property name must be a real RadEditor member, because the generated test code
            // reads that property.
            ToCode(typeof(RadEditor), "SelectionHtml");
        }

        /// <summary>
        /// Returns quick tasks to be displayed in the VS designer quick task window.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSelectionHtmlQuickTask() };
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
                    // Only parameters the user has not already set are filled in, so values chosen
                    // earlier survive when the sentence is loaded again.
                    context.Params["CompareType"].Value = this.CompareType;
                }
                if (!context.Params["SelectionHtml"].IsSet)
                {
                    // Reads the editor's current selection, so the default is whatever is selected
                    // at load time.
                    context.Params["SelectionHtml"].Value = ControlElement.As<RadEditor>().SelectionHtml;
                }
            }
        }

        #endregion
    }
}
