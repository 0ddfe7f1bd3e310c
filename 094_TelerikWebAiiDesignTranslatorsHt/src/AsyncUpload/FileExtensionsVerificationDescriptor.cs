using System;
using System.CodeDom;
using System.Drawing.Design;
using System.Runtime.Serialization;

using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.Common;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    /// <summary>
    /// This verification verifies that the FileExtensionsString property is equal to a specified value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AsyncUploadFileExtensionsVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    public class FileExtensionsVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Compared as one string, so the same extensions in a different order or with different
        /// spacing count as a mismatch.
        /// </summary>
        private string extensionsString;               

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Constructs an empty object.
        /// </summary>
        public FileExtensionsVerificationDescriptor()
        { }

        /// <summary>
        /// Constructs an object with a RadAsyncUpload element and settings.
        /// </summary>
        /// <param name="upload"></param>
        /// <param name="value"></param>
        public FileExtensionsVerificationDescriptor(Element upload, string value)
            : base(upload)
        {
            // IsOrIsNot is left at its default of Is.
            this.extensionsString = value;
            base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadAsyncUpload));
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Specifies what to verify.
        /// </summary>
        [DataMember(Name = "Extensions")]
        [ReadOnly(true)]
        [DataDriven]
        [Category("Behavior")]
        [Description("Returns the allowed extensions as string.")]
        public string Extensions
        {
            // ReadOnly keeps it out of grid editing, but DataDriven still lets data binding change
            // it during a run.
            get { return this.extensionsString; }
            set
            {
                this.extensionsString = value;
                OnPropertyChanged("Extensions");
            }
        }

        /// <summary>
        /// Gets the description of the descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format(
                    "The list of allowed extensions {0} {1}",
                    (this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"),
                    this.Extensions);
            }
        }

        /// <summary>
        /// Gets a failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RadAsyncUpload file extensions verification failed!"; }
        }

        #endregion //Properties

        #region Public Methods

        /// <summary>
        /// Extracts the data needed to verify.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the control's extensions text as it stands, without normalizing it.
            dataStore.Add("Extensions", ControlElement.As<RadAsyncUpload>().FileExtensionsString);
        }

        /// <summary>
        /// Uses the extracted data to verify.
        /// </summary>
        /// <param name="dataStore"></param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            // Verify reads the property directly rather than through BindData, so a data-driven
            // run compares against the recorded value here, while the generated code binds
            // "Extensions".
            string expectedValue = this.Extensions;
            string actualValue = dataStore.GetValue<string>("Extensions");
            // String equality is ordinal and case-sensitive, so ".JPG" does not match ".jpg".
            bool result = (this.IsOrIsNot == SimpleBooleanLogic.Is ? actualValue == expectedValue : actualValue != expectedValue);

            // The message has no expected or actual values, so a failure shows only the fixed
            // text.
            return new VerificationResult(result, FailureMessage);
        }

        /// <summary>
        /// Returns an array containing the quick verification descriptors for this upload
        /// verification descriptor.
        /// </summary>
        ///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new FileExtensionQuickTask()
            };
        } 

        #endregion

        #region Code Generation

        /// <summary>
		/// Generates the code for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
        public override void ToCode()
        {
            // The overload with no value type emits == for Is and != for Is Not between
            // FileExtensionsString and the bound value.
            ToCode(typeof(RadAsyncUpload), "FileExtensionsString", BindDataCode("Extensions"));
        }

        #endregion 
    }
}
