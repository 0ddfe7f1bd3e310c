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

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    /// <summary>
    /// Descriptor for validating the ToolBar item index.
    /// </summary>
    [DataContract(Name = "RadToolBarItemIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    [Serializable]
    public class RadToolBarItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// index is the expected position. text is used only to label the step in Description and
        /// is never compared.
        /// </summary>
        int index;
        string text;

        /// <summary>
        /// Ctor used for deserialization.
        /// </summary>
        public RadToolBarItemIndexVerificationDescriptor()
        {
            
        }

        /// <summary>
        /// Constructor. Initialize a new instance of the RadToolBarItemIndexVerificationDescriptor class.
        /// </summary>
        /// <param name="item">Represent an item element.</param>
        /// <param name="index">Represext the index of the item.</param>
        /// <param name="text">Represent the text of the item.</param>
        public RadToolBarItemIndexVerificationDescriptor(Element item, int index, string text) : base("RadToolBarItem", item)
        { 
            this.index = index;
            this.text = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItem));
        }

        /// <summary>
        /// Get or set the index of the item to validate.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the index of the item to validate.")]
        [SentenceParam("index", IsExtractedValue = true)]
        [DataDriven]
        [DataMember(Name = "ItemIndex")]
        public int ItemIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        /// <summary>
        /// Get or set the text of the item to validate.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the text of the item to validate.")]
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
                // Null and empty text both label the item as ''.
                string name = String.IsNullOrEmpty(text) ? String.Empty : text;
                // Extraction steps name only the item. Other step types add the comparison and the
                // expected index, e.g. "index of item 'Save' '...' '2'."
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("index of item '{0}'", name);
                else
                    return String.Format("index of item '{0}' '{1}' '{2}'.", name, CompareType, ItemIndex);
            }
        }

        /// <summary>
        /// Get the failure message for this verification set.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return String.Format("{0}: index '{1}' verification failed", "RadToolBarItem", CompareType);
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
            RadToolBarItem item = ControlElement.As<RadToolBarItem>();
            // The index is read from the live item at extract time, so it reflects the page rather
            // than the recorded value.
            int extractedValue = item.Index;
            dataStore.Add("ItemIndex", extractedValue);
        }

        /// <summary>
        /// Verification function.
        /// </summary>
        /// <param name="dataStore">Datastore that contains all the extracted data by this investigator.</param>
        /// <returns> Returns the results of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int extractedValue = dataStore.GetValue<int>("ItemIndex");
            // The expected value goes through BindData under ItemIndex, so a data-driven run can
            // replace the recorded index.
            int expectedValue = this.BindData<int>("ItemIndex");

            return GenerateVerificationResult(extractedValue, expectedValue);
        }

        /// <summary>
        /// Generate model code for this descriptor. Called on code generation.
        /// Override this if the verification set can generate a code equivalent.
        /// </summary>
        public override void ToCode()
        {
            // Generated code compares RadToolBarItem.Index with the ItemIndex value, as
            // ExtractData does.
            ToCode(typeof(RadToolBarItem), "Index", "ItemIndex");
        }

        /// <summary>
        /// Add any QuickTasks to this descriptor. 
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new ItemIndexQuickTask()
            };
        }
    }
}
