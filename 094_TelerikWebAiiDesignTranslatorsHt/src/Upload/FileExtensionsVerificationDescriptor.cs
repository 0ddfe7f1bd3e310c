using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Microsoft.CSharp;
using Telerik.WebAii.Controls.Html;
using System.CodeDom;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Represents the verification for the available extensions for uploaded file.
    /// </summary>
    [DataContract(Name="FileExtensionsVerificationDescriptor",
        Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    [Serializable]
    public class FileExtensionsVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The expected list is held as one string and compared whole in Verify.
        /// </summary>
        private string extensionsString;

        /// <summary>
        /// Default constructor needed for serialization.
        /// </summary>
        public FileExtensionsVerificationDescriptor()
        {
        }

        /// <summary>
        /// Creates FileExtensionsVerification object instance
        /// </summary>
        /// <param name="upload">RadUpload reference</param>
        /// <param name="value">String value of file extensions</param>
        public FileExtensionsVerificationDescriptor(Element upload, string value) : base(upload)
        {
            extensionsString = value;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadUpload));
        }
        
        /// <summary>
        /// List of allowed file extensions.
        /// </summary>
        [DataMember(Name="Extensions")]
        [DataDriven]
        [Category("Behavior")]
        [SentenceParam("extensions")]
        [Description("Returns the allowed extensions as string.")]
        [ReadOnly(true)]
        public string Extensions
        {
            get
            {  return extensionsString; }
            set
            { 
                extensionsString = value;
                OnPropertyChanged("Extensions");
            }
        }

        /// <summary>
        /// Returns the description of the verification.
        /// </summary>
        protected override string Description
        {
            get 
            {
                // Pre-run steps show the subject without the comparison or the value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "The list of allowed extensions";
                }
                return string.Format("The list of allowed extensions {0} {1}", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", Extensions);
            }
        }

        /// <summary>
        /// Returns the verification failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RadUpload file extensions verification failed!"; }
        }

        /// <summary>
        /// Extracts the file extensions from the RadUpload.
        /// </summary>
        /// <param name="targetHost">A reference to the Automation host.</param>
        /// <param name="dataStore">Data store to put extracted data into.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadUpload upload = ControlElement.As<RadUpload>();
            // Stored under "Extensions", the key that Verify reads back; the two must match.
            dataStore.Add("Extensions", upload.FileExtensionsString);
        }

        /// <summary>
        /// Override of the abstract method that performs the verification.
        /// </summary>
        /// <param name="dataStore">Data store that holds the extracted data this verification uses.</param>
        /// <returns><see cref="VerificationResult"/></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("Extensions");
            // Ordinal whole-string equality, so the same extensions in another order, case or
            // spacing count as different. For example, "jpg,png" against "png,jpg" fails an "is"
            // check and passes an "is not" check. Two nulls compare equal.
            bool passed = (IsOrIsNot == SimpleBooleanLogic.Is) ? actualValue == Extensions : actualValue != Extensions;

            return new VerificationResult(passed, FailureMessage);
        }
        
        /// <summary>
        /// Returns an array of quick tasks specified by the user.
        /// </summary>
        /// <returns>An array of quick tasks available for this action.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
                {
                    new FileExtensionQuickTask()
                };
        }

        /// <summary>
        /// Output the test code for this object.
        /// </summary>
        public override void ToCode()
        {
            // Generated code compares the FileExtensionsString property with the data-bound
            // Extensions value.
            ToCode(typeof(RadUpload),
                "FileExtensionsString",
                this.BindDataCode("Extensions"));
        }
    }
}
