using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.ComboBox;

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    /// <summary>
    /// Descriptor for validating the ToolBar item text.
    /// </summary>
    [DataContract(Name = "RadToolBarItemTextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    [Serializable]
    public class RadToolBarItemTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// text is the expected item text.
        /// </summary>
        string text;

        /// <summary>
        /// Ctor used for deserialization.
        /// </summary>
        public RadToolBarItemTextVerificationDescriptor()
        {
            
        }

        /// <summary>
        /// Constructor. Initialize a new instance of the RadToolBarItemTextVerificationDescriptor class.
        /// </summary>
        /// <param name="item">Represent an item element.</param>
        /// <param name="text">Represent the text of the item.</param>
        public RadToolBarItemTextVerificationDescriptor(Element item, string text) : base("RadToolBarItem", item)
        {
            this.text = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItem));
        }

        /// <summary>
        /// Get or set the text of the item to validate.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the text of the item to validate.")]
        [SentenceParam("text", IsExtractedValue = true)]
        [DataDriven]
        [DataMember(Name = "ItemText")]
        public string ItemText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("ItemText");
            }
        }

        /// <summary>
        /// Get the description of the current step.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show only "text". Other step types include the expected text,
                // e.g. "text is not 'Save' ".
                if (StepType == AutomationDescriptorType.Extraction)
                    return "text";
                else
                    return String.Format("text {0} '{1}' ", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ItemText);
            }
        }

        /// <summary>
        /// Get the failure message for this verification set.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "ToolBar item text verification failed";
            }
        }

        /// <summary>
        /// Query the data source for descriptor data
        /// </summary>
        /// <param name="targetHost">A reference to the host of the specific Investigator. 
        ///  If the Investigator is a C# Execution, then targetHost.Channel can be used to communicate with the AUT host and 
        ///  targetHost.Playback for playback operations.</param>
        /// <param name="dataStore">The store to add the extracted data to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live Text of the item is stored under the key Verify reads.
            dataStore.Add("ItemText", ControlElement.As<RadToolBarItem>().Text);
        }

        /// <summary>
        /// Verification function.
        /// </summary>
        /// <param name="dataStore">Datastore that contains all the extracted data by this investigator.</param>
        /// <returns> Returns the results of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected string is ItemText (or the data bound to it) for both Is and IsNot;
            // GenerateVerificationResult applies IsOrIsNot.
            string expectedValue = BindData<string>("ItemText");
            string extractedValue = dataStore.GetValue<string>("ItemText");

            return GenerateVerificationResult(extractedValue, expectedValue);
        }

        /// <summary>
        /// Generate model code for this descriptor. Called on code generation.
        /// Override this if the verification set can generate a code equivalent.
        /// </summary>
        public override void ToCode()
        {
            // Generated code supplies the expected text through BindDataCode, so data-bound runs
            // provide it there.
            ToCode(typeof(RadToolBarItem), "Text", BindDataCode("ItemText"));
        }

        /// <summary>
        /// Add any QuickTasks to this descriptor. 
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new ItemTextQuickTask()
            };
        }
    }
}
