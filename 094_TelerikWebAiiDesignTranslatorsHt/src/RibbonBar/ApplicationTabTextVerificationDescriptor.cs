namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    using System;    
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design;
    using Telerik.WebAii.Controls.Html;
    using System.Runtime.Serialization;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using System.ComponentModel;

    /// <summary>
    /// Verifies the text of the RadRibbonBarApplicationTab.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ApplicationTabTextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class ApplicationTabTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string text;
        private int parentTabIndex = 0;
        private int groupIndex = 0;

        /// <summary>
		/// Creates the descriptor for the given application tab and text.
		/// </summary>
        public ApplicationTabTextVerificationDescriptor(Element tab, string text) : base("RibbonBarApplicationTab", tab)
        {
            
            // The text given here becomes the expected value that Verify compares against.
            this.text = text;

            // Registers RadRibbonBarApplicationTab under this descriptor's control name, so the
            // step targets that control type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarApplicationTab));
        }

        /// <summary>
        /// Needed for serialization
        /// </summary>
        public ApplicationTabTextVerificationDescriptor() { }


        #region Properties

        /// <summary>
        /// Gets or sets the tab text.
        /// </summary>
        [DataMember]
        [Description("Application tab text")]
        [Category("Behavior")]
        [DataDriven()]
        [ArtOfTest.Common.Design.Extensibility.SentenceParam("text", IsExtractedValue = true)]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                // Raises a change notification so that an edit made through the designer is picked
                // up.
                OnPropertyChanged("Text");
            }
        }
        #endregion
        
        #region Public overrides
        /// <summary>
        /// Gets the verification description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extract step only names what is read. A verify step also shows the expected
                // value, e.g. IsNot with Text "File" gives "text is not 'File'".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }
                return string.Format("text {0} '{1}'", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.text);
            }
        }

        /// <summary>
        /// The failure message produced by the verification action.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "Application tab text verification failed";
            }
        }

        /// <summary>
        /// Defines extra actions that should be performed on this verification of the current binding is extract, 
        /// so that the extract dialog can choose extra details user may want to choose before extracting. 
        /// This is the case for example for the IFrameUrlVerificationDescriptor that provides extra actions for 
        /// letting the user specify the IFrame to extract the value from.
        /// </summary>        
        /// <emarks>If no extra actions needed, override and return null.</emarks>
        public override IQuickTask[] GetQuickTasks()
        {
            // Supplies one quick task, so this check can be added with a single click.
            return new IQuickTask[]{new ApplicationTabTextQuickTask()};
        }

        /// <summary>
        /// Extracts the data for the current descriptor.
        /// </summary>      
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The value is stored under the key "Text", which Verify reads back, so the two keys
            // must stay identical.
            dataStore.Add("Text", ControlElement.As<RadRibbonBarApplicationTab>().Text);
        }

        /// <summary>
        /// Verifies the current descriptor.
        /// </summary>        
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            //Get the expected from the dialog or datastore
            string expectedResult = Text;

            //Get the actual from the browser
            string actualResult = dataStore.GetValue<string>("Text");


            // The expected string is Text for both Is and IsNot; GenerateVerificationResult applies
            // IsOrIsNot.
            return GenerateVerificationResult(actualResult, expectedResult);            
        }

        /// <summary>
        /// Generates the code for the descriptor.
        /// </summary>
        public override void ToCode()
        {   
            // BindDataCode("Text") ties the generated code to the data-driven Text property.
            ToCode(typeof(RadRibbonBarApplicationTab), "Text", BindDataCode("Text"));
        }
        #endregion
    }
}
