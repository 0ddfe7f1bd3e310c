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
	/// This verification verifies the Count property's value.
	/// </summary>
	[Serializable]
	[DataContract(Name = "AsyncUploadUploadedFileCountVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
	public class UploadedFileCountVerificationDescriptor : NumberComparerVerificationDescriptor
	{
		/// <summary>
		/// Constructs an empty object, usually used when extracting the descriptor from a step.
		/// </summary>
		public UploadedFileCountVerificationDescriptor()
		{
            // The parameterless constructor also registers the control type, unlike the sibling
            // descriptors, so a deserialized step still maps its control to RadAsyncUpload.
            base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadAsyncUpload));
		}

		/// <summary>
		/// Constructs the object using an AsyncUpload element and settings
		/// </summary>
		/// <param name="upload"></param>
		/// <param name="count"></param>
		public UploadedFileCountVerificationDescriptor(Element upload, int count)
			: base(upload)
		{
			// The constructor argument is the count read from the page at record time, and it
			// becomes the expected value.
			this.count = count;
            base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadAsyncUpload));
		}

        #region Properties

		/// <summary>
		/// The number of how many files are to be expected.
		/// </summary>
		[DataDriven]
		[Category("Behavior")]
		[DataMember]
		[Description("The uploaded file count.")]
		[SentenceParam("count", IsExtractedValue = true)]
		public int Count
		{
			get {return this.count;}
			set
			{
				this.count = value;
				this.OnPropertyChanged("Count");
			}
		}

        /// <summary>
		/// Gets the description of the descriptor.
		/// </summary>
		protected override string Description
		{
			get
			{
				// Shows the comparison and the expected count, e.g. "uploaded file count 'Exact'
				// '3'." for an exact-match check.
				return string.Format("uploaded file count '{0}' '{1}'.", this.CompareType, this.count);
			}
		}

		/// <summary>
		/// Gets a failure message.
		/// </summary>
		protected override string FailureMessage
		{
			get {   return string.Format("{0}: uploaded file count '{1}' verification failed", "RadAsyncUpload", this.CompareType); }
		}

        #endregion //Properties

		/// <summary>
		/// Extracts the data needed to verify.
		/// </summary>
		/// <param name="targetHost"></param>
		/// <param name="dataStore"></param>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadAsyncUpload lt = this.ControlElement.As<RadAsyncUpload>();

			// The key "Count" matches the descriptor property name, and Verify reads it back with
			// that key.
			dataStore.Add("Count", lt.UploadedFilesCount);
		}

		/// <summary>
		/// Uses the extracted data to verify.
		/// </summary>
		/// <param name="dataStore"></param>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			int actual = dataStore.GetValue<int>("Count");

			// The expected value goes through data binding, so a data-driven row can replace the
			// recorded count.
			int expected = BindData<int>("Count");

			// Unlike the base helper, the message has no expected or actual values.
			return new VerificationResult(CompareUtils.NumberCompare(actual, expected, this.CompareType), FailureMessage);

		}

		#region Code Generation

		/// <summary>
		/// Generates the code for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
		public override void ToCode()
		{
            string targetProperty = string.Empty;
            targetProperty = "UploadedFilesCount";

            // The page is read through UploadedFilesCount while the expected value is bound from
            // this descriptor's Count property; false makes the base resolve the property on
            // RadAsyncUpload by reflection.
            base.ToCode(typeof(RadAsyncUpload), targetProperty, "Count", false);
		}

		#endregion

        #region Quick Tasks

        /// <summary>
        /// Gets the Quick Tasks for this descriptor.
        /// </summary>
        /// <returns></returns>
        ///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
			{
				new UploadedFileCountQuickTask()
			};
        } 
        #endregion

        #region Data Members

        private int count;

        #endregion //Data Members
    }
}
