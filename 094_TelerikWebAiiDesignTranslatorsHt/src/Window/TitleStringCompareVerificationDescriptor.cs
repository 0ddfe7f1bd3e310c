/*
 * Checks a RadWindow's title against an expected string using a selectable comparison. ExtractData
 * stores the live Title under "Title". Verify later compares it with the expected value obtained
 * through BindData, and the base GenerateVerificationResult produces the outcome. OnSentenceLoad
 * seeds an unset live step with the title the window currently shows.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    /// <summary>
    /// The DataContract name is the serialized identity of this step; changing it stops stored
    /// steps from matching.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TitleStringCompareVerificationDescriptor")]
    [Sentence("Window title", "Window title {CompareType} {Title}")]
    public class TitleStringCompareVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected title backing Title; the extracted title lives only in the value store.
        /// </summary>
        private string expectedValue;
        #region Constructors
        /// <summary>
        /// Registers RadWindow as the target control type; the parameterless constructor below does
        /// not.
        /// </summary>
        public TitleStringCompareVerificationDescriptor(Element radWindow, string expectedValue) :
            base(radWindow)
        {
            this.expectedValue = expectedValue;

            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        /// <summary>
        /// Needed for any serialization of actions to work
        /// Serialization uses this constructor and the Deserialization
        /// constructor to do its work.
        /// </summary>
        public TitleStringCompareVerificationDescriptor() : base() { }
        #endregion

        #region Public Properties
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "Title")]
        [Description("The title of the Window.")]
        [SentenceParam("Title?", IsExtractedValue = true)]
        public string Title
        {
            get { return this.expectedValue; }
            set
            {
                this.expectedValue = value;
                this.OnPropertyChanged("Title");
            }
        } 
        #endregion 

        #region Protected Properties
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "title";
                }
                // Example: Title "Settings" gives "RadWindow title '<compare type>' 'Settings'.",
                // with the compare type quoted by the added characters.
                return String.Format("RadWindow title {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.Title);
            }
        }
        
        protected override string FailureMessage
        {
            get { return "RadWindow: Title verification failed"; }
        } 
        #endregion

        #region Public Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new TitleStringCompareQuickTask ()
            };
        }

        /// <summary>
        /// Writes the title under "Title", the same key Verify reads.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Title", this.ControlElement.As<RadWindow>().Title);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is resolved through BindData using the property name, not read
            // from the field directly.
            string expectedValue = this.BindData<string>("Title");
            string actualValue = dataStore.GetValue<string>("Title");
            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // Emits code that reads RadWindow.Title and compares it with this descriptor's Title.
            this.ToCode(typeof(RadWindow), "Title", "Title");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            
        }

        public void OnParameterChanged(SentenceParam param, Sentence contitle)
        {
          
        }

        public void OnSentenceLoad(Sentence contitle)
        {
            // Fills CompareType and Title only for a live step whose Title has not been set yet,
            // leaving values the user already entered untouched.
            if (contitle.HasLiveDescriptor && !contitle.Params["Title"].IsSet)
            {
                contitle.Params["CompareType"].Value = this.CompareType;
                contitle.Params["Title"].Value = this.ControlElement.As<RadWindow>().Title;
            }
        }
        #endregion
    }
}
