namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Verifies if the Opened property of the ApplicationTab, when pressed
    /// </summary>
    [Serializable]
    [DataContract(Name = "ApplicationTabOpenedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class ApplicationTabOpenedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        // Field
        private string text;

        /// <summary>
        /// Needed for serialization
        /// </summary>
        public ApplicationTabOpenedVerificationDescriptor() { }

        /// <summary>
        /// Creates the descriptor for the given application tab, expected state and text.
        /// </summary>
        public ApplicationTabOpenedVerificationDescriptor(Element item, bool value, string text) : base("RadRibbonBarItem", item)
        {
            // true maps to Is and false to IsNot, so a descriptor built with false passes only
            // when the tab is not opened.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.text = text; 
            
            // Registers RadRibbonBarApplicationTab under the control name, even though the base is
            // given "RadRibbonBarItem".
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarApplicationTab));
        }

        /// <summary>
        /// The text of the button to verify
        /// </summary>
        [DataMember(Name = "Text")]
        [Category("Behavior")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven()]
        [Description("Get or set the application tab text to validate.")]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

         /// <summary>
        /// Gets the verification description.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // For example, Text "File" gives " 'File'-> opened state" for an extract and "
                    // 'File' is opened" for Is.
                    return string.Format(" '{0}'-> opened state", Text); 
                }
                return string.Format(" '{0}' {1} opened", text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                
            }
        }

        /// <summary>
        /// The failure message produced by the verification action.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // The tab text is put in the message, e.g. "RibbonBarApplicationTab 'File' opened
                // verification failed".
                return string.Format("RibbonBarApplicationTab '{0}' opened verification failed", Text);
            }
        }

         /// <summary>
        /// Extracts the data for the current descriptor.
        /// </summary>        
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {                             
            // The value is stored under the key "ItemOpened", which Verify reads back, so the two
            // keys must stay identical.
            dataStore.Add("ItemOpened", ControlElement.As<RadRibbonBarApplicationTab>().Opened);
        }
        
        /// <summary>
        /// Verifies the current descriptor.
        /// </summary>        
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            //Get the expected from the dialog or datastore
            bool expectedResult = this.IsOrIsNot == SimpleBooleanLogic.Is ? true : false;

            //Get the actual from the browser
            bool actualResult = dataStore.GetValue<bool>("ItemOpened");


            // The expected value is true for Is and false for IsNot. Text takes no part in the
            // comparison and only labels the step.
            return GenerateVerificationResult(actualResult, expectedResult); 
        }

        /// <summary>
        /// We can implement this method for some descriptor types to provide quick tasks that can
        /// be invoked by the user with one click.
        /// </summary>
        /// <returns>Array of IQuickTask or null if no quick tasks need to be provided.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Supplies one quick task, so this check can be added with a single click.
            return new IQuickTask[]{new ApplicationTabOpenedQuickTask()};
        }

        /// <summary>
        /// Generates the code for the descriptor.
        /// </summary>        
        public override void ToCode()
        {
            // Only the property name is passed here, with no BindDataCode argument as the text
            // descriptor uses.
            ToCode(typeof(RadRibbonBarApplicationTab), "Opened");
        }
    }
}
