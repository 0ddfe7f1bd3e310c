using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;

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
    /// This verification verifies that the ModuleName property is equal to a specified value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AsyncUploadModuleNameVerificationDescriptor")]
    public class ModuleNameVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Holds the expected module. It is compared by enum name, not by number.
        /// </summary>
        private AsyncUploadModuleType moduleName;               

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Constructs an empty object.
        /// </summary>
        public ModuleNameVerificationDescriptor()
        { }

        /// <summary>
        /// Constructs an object with a RadAsyncUpload element and settings.
        /// </summary>
        /// <param name="upload"></param>
        /// <param name="value"></param>
        public ModuleNameVerificationDescriptor(Element upload, AsyncUploadModuleType value)
            : base(upload)
        {
            // IsOrIsNot is not set here, so a newly recorded step checks with Is.
            this.moduleName = value;
            base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadAsyncUpload));
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Specifies what to verify.
        /// </summary>
        [DataMember(Name = "ModuleName")]
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("Returns the current AsyncUpload module name.")]
        public AsyncUploadModuleType ModuleName
        {
            get { return this.moduleName; }
            set
            {
                this.moduleName = value;
                // The property is ReadOnly in the grid, so the recorded value changes through code
                // or deserialization, not through the editor.
                OnPropertyChanged("ModuleName");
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
                    "current module {0} {1}",
                    (this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"),
                    this.ModuleName);
            }
        }

        /// <summary>
        /// Gets a failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RadAsyncUpload module name verification failed!"; }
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
            // The value is stored as the enum itself, so Verify must read it back as
            // AsyncUploadModuleType.
            dataStore.Add("ModuleName", ControlElement.As<RadAsyncUpload>().ModuleName);
        }

        /// <summary>
        /// Uses the extracted data to verify.
        /// </summary>
        /// <param name="dataStore"></param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            // Both sides are turned into names so the string helper can apply Is or Is Not; two
            // members that share a numeric value but have different names count as unequal.
            string actualValue = dataStore.GetValue<AsyncUploadModuleType>("ModuleName").ToString();
            string expectedValue = this.ModuleName.ToString();

            return this.GenerateVerificationResult(actualValue, expectedValue);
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
                new ModuleNameQuickTask()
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
            // The expected value goes through data binding, so a data-driven run can supply it at
            // run time. Is becomes == and Is Not becomes !=.
            ToCode(typeof(RadAsyncUpload), "ModuleName", typeof(AsyncUploadModuleType), BindDataCode("ModuleName"));
        }

        #endregion 
    }
}
