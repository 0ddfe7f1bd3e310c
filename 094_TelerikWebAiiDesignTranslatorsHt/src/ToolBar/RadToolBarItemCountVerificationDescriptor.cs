using System;
using System.Collections.Generic;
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
    /// Descriptor for validating the number of items inside the ToolBar.
    /// </summary>
    [Sentence("ToolBar Item Count", "Verify {ItemType}{CompareType}{ItemCount}")]
    [DataContract(Name = "ToolBarItemsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    [Serializable]
    public class RadToolBarItemCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// count is the expected value compared with the live count, and type selects which
        /// collection is counted. The DataContract name differs from the class name and is the
        /// saved form, so renaming it or any DataMember breaks loading of existing steps.
        /// </summary>
        int count;
        RadToolBarItemType type;

        /// <summary>
        /// Ctor used for deserialization.
        /// </summary>
        public RadToolBarItemCountVerificationDescriptor()
        {
            // The deserialization constructor registers the same target type as the element
            // constructor, so a loaded step still targets RadToolBar.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBar));
        }

        /// <summary>
        /// Constructor. Initialize a new instance of the RadToolBarItemCountVerificationDescriptor class.
        /// </summary>
        /// <param name="toolBarElement">Represent the target ToolBar element.</param>
        /// <param name="count">Represent the number of item.</param>
        /// <param name="type">Represent the type of the toolbar item.</param>
        public RadToolBarItemCountVerificationDescriptor(Element toolBarElement, int count, RadToolBarItemType type)
            : base(toolBarElement)
        {
            this.count = count;
            this.type = type;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBar));
        }

        /// <summary>
        /// Get or set the ToolBar item count to validate.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the ToolBar item count to validate.")]
        [SentenceParam("count?", IsExtractedValue = true)]
        [DataMember(Name = "ItemCount")]
        public int ItemCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("ItemCount");
            }
        }

        /// <summary>
        /// Represent the type of the toolbar item.
        /// </summary>
        [DataDriven]
        [Category("Behavior")]
        [Description("Represent the type of the toolbar item.")]
        [SentenceParam("type", IsExtractedValue = true)]
        [DataMember(Name = "ItemType")]
        public RadToolBarItemType ItemType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                OnPropertyChanged("ItemType");
            }
        }

        /// <summary>
        /// Get the description of the current step.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show only what is measured. Other step types add the comparison
                // and the expected count; for example, Root with count 4 gives "'Root' item count
                // '...' '4'."
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' item count", ItemType.ToString());
                else
                    return String.Format("'{0}' item count '{1}' '{2}'.", ItemType.ToString(), CompareType, ItemCount);
            }
        }

        /// <summary>
        /// Get the failure message for this verification set.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return String.Format("{0}: item count '{1}' verification failed", "RadToolBar", CompareType);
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
            RadToolBar toolbar = ControlElement.As<RadToolBar>();
            int extractedValue = 0;
            // Only All and Root are read. Any other ItemType leaves the stored count at 0.
            switch (ItemType)
            {
                case RadToolBarItemType.All:
                    extractedValue = toolbar.AllItems.Count;
                    break;
                case RadToolBarItemType.Root:
                    extractedValue = toolbar.RootItems.Count;
                    break;
            }
            // The key "ItemCount" must match the key Verify reads back.
            dataStore.Add("ItemCount", extractedValue);
        }

        /// <summary>
        /// Verification function.
        /// </summary>
        /// <param name="dataStore">Datastore that contains all the extracted data by this investigator.</param>
        /// <returns> Returns the results of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The live value comes from the store filled by ExtractData. The expected value goes
            // through BindData, so a bound data source can replace the recorded ItemCount.
            int extractedValue = dataStore.GetValue<int>("ItemCount");
            int expectedValue = this.BindData<int>("ItemCount");

            return GenerateVerificationResult(extractedValue, expectedValue);
        }

        /// <summary>
        /// Generate model code for this descriptor. Called on code generation.
        /// Override this if the verification set can generate a code equivalent.
        /// </summary>
        public override void ToCode()
        {
            // This must name the same RadToolBar properties that ExtractData reads, so generated
            // code checks what the designer checked. For any other ItemType the property stays
            // empty.
            string property = String.Empty;
            switch (ItemType)
            {
                case RadToolBarItemType.All:
                    property = "AllItems.Count";
                    break;
                case RadToolBarItemType.Root:
                    property = "RootItems.Count";
                    break;
            }

            ToCode(typeof(RadToolBar), property, "ItemCount", true);
        }

        /// <summary>
        /// Add any QuickTasks to this descriptor. 
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new ToolBarRootItemCountQuickTask(),
                new ToolBarAllItemCountQuickTask()
            };
        }

        /// <summary>
        /// Send all ToolBar property values to the value editors so that they can render the aprropriate editors. 
        /// </summary>
        /// <param name="valueStore">The property values.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // The offered values are ordered with the all-items count first and the root-items
            // count second.
            RadToolBar toolbar = ControlElement.As<RadToolBar>();
            List<int> counts = new List<int>();
            counts.Add(toolbar.AllItems.Count);
            counts.Add(toolbar.RootItems.Count);
            valueStore.Add("ItemCount", counts);
        }

        /// <summary>
        /// Send the property that is changed so that you can update you context if needed.
        /// </summary>
        /// <param name="param">The propery that was changed.</param>
        /// <param name="context">The sentence context.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Without a live descriptor nothing is read from the page and no parameter is changed.
            if (context.HasLiveDescriptor)
            {
                RadToolBar toolbar = ControlElement.As<RadToolBar>();

                int extractedValue = 0;
                if (param.Property.Name == "ItemType")
                {
                    // This matches enum member names as strings. A renamed RadToolBarItemType
                    // member falls through and writes 0.
                    switch (param.Value.ToString())
                    {
                        case "All":
                            extractedValue = toolbar.AllItems.Count;
                            break;
                        case "Root":
                            extractedValue = toolbar.RootItems.Count;
                            break;
                    }

                    // Changing the type re-seeds the expected count with the live count for that
                    // type; for example, switching to Root on a toolbar with 4 root items sets
                    // ItemCount to 4. CompareType is written back unchanged.
                    context.Params["ItemCount"].Value = extractedValue;
                    context.Params["CompareType"].Value = CompareType;
                }
            }
        }

        /// <summary>
        /// Called when the sentence context was loaded in memory.
        /// </summary>
        /// <param name="context">The sentence context.</param>
        public void OnSentenceLoad(Sentence context)
        {
        }
    }
}
