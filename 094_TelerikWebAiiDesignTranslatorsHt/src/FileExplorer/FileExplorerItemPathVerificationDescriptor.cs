using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    // FileExplorerItemPathVerificationDescriptor
    #region FileExplorerItemPathVerificationDescriptor

    /// <summary>
    /// Verification descriptor that verifies the FileExplorerListViewItem Path.
    /// </summary>
    [Serializable, DataContract(Name = "FileExplorerItemPathVerificationDescriptor")]
    public class FileExplorerItemPathVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected item path, null after the parameterless constructor until set.
        /// </summary>
        private string listItem;

        /// <summary>
        /// Create a new instance of FileExplorerItemPathVerificationDescriptor.
        /// </summary>
        public FileExplorerItemPathVerificationDescriptor(Element fileExplorer, string text)
            : base(fileExplorer)
        {
            this.listItem = text;
            // Maps ControlName to RadFileExplorerListItem, whose ItemPath ExtractData reads.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadFileExplorerListItem));
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public FileExplorerItemPathVerificationDescriptor()
        {
        }

        /// <summary>
        /// The verification Item path to verify.
        /// </summary>
        [Description("The RadFileExplorer FileExplorer List Item Path to verify."),
        Category("Behavior"), SentenceParam("", IsExtractedValue = true),
        DataMember(Name = "FileExplorerListItemPathDescriptor"), DataDriven]
        public string FileExplorerListItemPathDescriptor
        {
            get { return this.listItem; }
            set
            {
                this.listItem = value;
                // Must match the property name, the store key used by ExtractData and Verify, and
                // the last ToCode argument.
                this.OnPropertyChanged("FileExplorerListItemPathDescriptor");
            }
        }

        /// <summary>
        /// Returns the description of this verification descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Wait steps use a fixed text without the compare type or the path.
                if (this.StepType == AutomationDescriptorType.Wait)
                {
                    return "RadFileExplorer list item path";
                }
                else
                {
                    // The compare type is quoted by concatenation; compare type X and path "/a"
                    // give: RadFileExplorer ListView item path 'X' '/a'.
                    return string.Format("RadFileExplorer ListView item path {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.FileExplorerListItemPathDescriptor);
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
                // The quoted value is the compare type, not the path.
                return string.Format("{0}: ListView item path '{1}' verification failed!", "RadFileExplorer", this.CompareType);
            }
        }

        /// <summary>
        /// Returns the bubbles that were created for this verification descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // A fresh quick task on each call, producing this descriptor type.
            return new IQuickTask[] { new FileExplorerItemPathQuickTask() };
        }

        /// <summary>
        /// Extract data to be used for verification.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Live path of the item element, stored under the key Verify reads.
            string listItemPath = ControlElement.As<RadFileExplorerListItem>().ItemPath;

            // Add extracted values to datastore
            dataStore.Add("FileExplorerListItemPathDescriptor", listItemPath);
        }

        /// <summary>
        /// Do the verification of the item path.
        /// </summary>
        /// <param name="dataStore">Current data store.</param>
        /// <returns>Verification results.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Expected path, resolved through binding for data-driven runs.
            string currentValue = this.BindData<string>("FileExplorerListItemPathDescriptor");
            // Value from ExtractData, passed first to the comparison.
            string recordedValue = dataStore.GetValue<string>("FileExplorerListItemPathDescriptor");

            // method to compare values
            return GenerateVerificationResult(recordedValue, currentValue);
        }

        public override void ToCode()
        {
            // "ItemPath" must be a RadFileExplorerListItem member for the generated code.
            base.ToCode(typeof(RadFileExplorerListItem), "ItemPath", "FileExplorerListItemPathDescriptor");
        }
    }
    #endregion FileExplorerItemPathVerificationDescriptor
}
