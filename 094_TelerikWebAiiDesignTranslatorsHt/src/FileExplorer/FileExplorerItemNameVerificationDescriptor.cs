using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Execution;
using System.ComponentModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    // FileExplorerItemNameVerificationDescriptor
    #region FileExplorerItemNameVerificationDescriptor

    /// <summary>
    /// Verification descriptor that verifies the FileExplorerListViewItem Name.
    /// </summary>
    [Serializable, DataContract(Name = "FileExplorerItemNameVerificationDescriptor")]
    public class FileExplorerItemNameVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected item name; null until set when built without arguments.
        /// </summary>
        private string listItem;

        /// <summary>
        /// Create a new instance of FileExplorerItemNameVerificationDescriptor.
        /// </summary>
        public FileExplorerItemNameVerificationDescriptor(Element fileExplorer, string text)
            : base(fileExplorer)
        {
            this.listItem = text;
            // Targets RadFileExplorerListItem; ExtractData reads ItemName from the element as that
            // type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadFileExplorerListItem));
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public FileExplorerItemNameVerificationDescriptor()
        {
        }

        /// <summary>
        /// The verification Item name to verify.
        /// </summary>
        [Description("The RadFileExplorer FileExplorer List Item Name value to verify."),
        Category("Behavior"), SentenceParam("", IsExtractedValue = true),
        DataMember(Name = "FileExplorerListItemNameDescriptor"), DataDriven]
        public string FileExplorerListItemNameDescriptor
        {
            get { return this.listItem; }
            set
            {
                this.listItem = value;
                // The name raised must equal the property name, which doubles as the store key and
                // the ToCode argument.
                this.OnPropertyChanged("FileExplorerListItemNameDescriptor");
            }
        }

        /// <summary>
        /// Returns the description of this verification descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Wait)
                {
                    // Fixed Wait text without the compare type or the name.
                    return "RadFileExplorer list item name";
                }
                else
                {
                    // Compare type X and name "a.txt" give: RadFileExplorer ListView item name 'X'
                    // 'a.txt'.
                    return string.Format("RadFileExplorer ListView item name {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.FileExplorerListItemNameDescriptor);
                }
            }
        }

        /// <summary>
        /// Returns the display message for a failure case of this verification descriptor.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Quotes the compare type, not the item name.
                return string.Format("{0}: ListView item name '{1}' verification failed!", "RadFileExplorer", this.CompareType);
            }
        }

        /// <summary>
        /// Returns the bubbles that were created for this verification descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // A new quick task on each call; its GetTask recreates this descriptor.
            return new IQuickTask[] { new FileExplorerItemNameQuickTask() };
        }

        /// <summary>
        /// Extract data to be used for verification.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The same ItemName the translator records for clicks, read live here.
            string listItemName = ControlElement.As<RadFileExplorerListItem>().ItemName;

            // Add extracted values to datastore
            dataStore.Add("FileExplorerListItemNameDescriptor", listItemName);
        }

        /// <summary>
        /// Do the verification of the item name.
        /// </summary>
        /// <param name="dataStore">Current data store.</param>
        /// <returns>Verification results.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Expected name from the property or its data binding.
            string currentValue = this.BindData<string>("FileExplorerListItemNameDescriptor");
            // Stored live value, compared first against the expected one.
            string recordedValue = dataStore.GetValue<string>("FileExplorerListItemNameDescriptor");

            // method to compare values
            return GenerateVerificationResult(recordedValue, currentValue);
        }

        public override void ToCode()
        {
            // "ItemName" names the member used in generated code;
            // "FileExplorerListItemNameDescriptor" names the property with the expected value.
            base.ToCode(typeof(RadFileExplorerListItem), "ItemName", "FileExplorerListItemNameDescriptor");
        }
    }
    #endregion FileExplorerItemNameVerificationDescriptor
}
