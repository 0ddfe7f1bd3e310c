using System;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    #region FileExplorerExplorerModeVerificationDescriptor

    /// <summary>
    /// Verification descriptor that verifies the explorer mode (details or thumbnails) of the FileExplorer.
    /// </summary>
    [Serializable, DataContract(Name = "FileExplorerExplorerModeVerificationDescriptor")]
    public class FileExplorerExplorerModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected mode; after the parameterless constructor it holds the enum's default value
        /// until set.
        /// </summary>
        private FileExplorerExplorerMode fileExplorerExplorerMode;

        /// <summary>
        /// Creates an instance of FileExplorerExplorerModeVerificationDescriptor.
        /// </summary>
        /// <param name="fileExplorer">The FileExplorer Element to verify.</param>
        /// <param name="value">The FileExplorer Explorer Mode value.</param>
        public FileExplorerExplorerModeVerificationDescriptor(Element fileExplorer, FileExplorerExplorerMode value)
            : base(fileExplorer)
        {
            this.fileExplorerExplorerMode = value;
            // Targets RadFileExplorer, the whole explorer, unlike the item name and path checks.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFileExplorer));
        }

        /// <summary>
        /// Create a new instance of <see cref="FileExplorerExplorerModeVerificationDescriptor"/>.
        /// </summary>
        public FileExplorerExplorerModeVerificationDescriptor()
        {
        }

        /// <summary>
        /// ExplorerMode of the FileExplorer.
        /// </summary>
        [Category("Behavior"),
        Description("The FileExplorer explorer mode to verify."),
        SentenceParam("FileExplorerExplorerMode?", IsExtractedValue = true),
        DataMember(Name = "FileExplorerExplorerMode"), DataDriven]
        public FileExplorerExplorerMode FileExplorerExplorerMode
        {
            get
            {
                return fileExplorerExplorerMode;
            }
            set
            {
                this.fileExplorerExplorerMode = value;
                // The name must match the property, the DataMember and the data store key.
                this.OnPropertyChanged("FileExplorerExplorerMode");
            }
        }

        /// <summary>
        /// Returns the description of this verification descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Wait steps describe only the subject, with no mode value.
                if (this.StepType == AutomationDescriptorType.Wait)
                {
                    return "RadFileExplorer explorer mode";
                }
                else
                {
                    // An is-or-is-not check, so no compare type appears; the text shows only the
                    // expected mode name.
                    return string.Format("RadFileExplorerexplorer mode is: {0}.", this.FileExplorerExplorerMode.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the message to show if verification failed.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Fixed text; neither the expected nor the found mode is included.
                return string.Format("RadFileExplorerExplorer mode verification failed");
            }
        }       

        /// <summary>
        /// Returns the bubbles that were created for this verification descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // A new quick task instance on each call; its GetTask builds this descriptor again.
            return new IQuickTask[] { new FileExplorerExplorerModeQuickTask() };
        }

        /// <summary>
        /// Extract the recorded data.
        /// </summary>
        /// <param name="targetHost">Target automation host, used for extracting the FileExplorers current explorer mode.</param>
        /// <param name="dataStore">The Descriptor data store that will register the explorer mode.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // get the explorer mode from the control
            RadFileExplorer fileExplorer = ControlElement.As<RadFileExplorer>();
            // Stores the live enum value under the key Verify reads.
            dataStore.Add("FileExplorerExplorerMode", fileExplorer.ExplorerMode);
        }

        /// <summary>
        /// Do the verification.
        /// </summary>
        /// <param name="dataStore">The Description Data Store.</param>
        /// <returns>Verification results.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Read from the store, which ExtractData fills.
            FileExplorerExplorerMode expandedState = dataStore.GetValue<FileExplorerExplorerMode>("FileExplorerExplorerMode");
            // Expected mode, read straight from the property; both values are compared by their
            // enum names via ToString, with the stored value first.
            FileExplorerExplorerMode recordedState = FileExplorerExplorerMode;

            // method to compare values
            return this.GenerateVerificationResult(expandedState.ToString(), recordedState.ToString());
        }

        public override void ToCode()
        {
            // Passes the enum type and value so generated code compares ExplorerMode with that
            // enum member.
            base.ToCode(typeof(RadFileExplorer), "ExplorerMode", typeof(FileExplorerExplorerMode), this.FileExplorerExplorerMode);
        }
    }
    #endregion FileExplorerExplorerModeVerificationDescriptor
}
