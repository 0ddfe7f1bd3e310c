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
	/// This verification verifies that the upload is/is not currently uploading.
	/// </summary>
	[Serializable]
	[DataContract(Name = "UploadingVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
	public class UploadingVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		/// <summary>
		/// Constructs the object using an AsyncUpload element and settings values.
		/// </summary>
		/// <param name="upload"></param>
		/// <param name="uploading"></param>
		public UploadingVerificationDescriptor(Element upload, bool uploading)
			: base(upload)
		{
			// A true value becomes Is and a false value becomes Is Not, so one descriptor covers
			// both "is uploading" and "is not uploading".
			this.IsOrIsNot = (uploading ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            // Maps the control name to RadAsyncUpload so the generated code finds the element as
            // that wrapper.
            base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadAsyncUpload));
		}

		/// <summary>
		/// Constructs an empty object, usually used when extracting the descriptor from a step.
		/// </summary>
		public UploadingVerificationDescriptor()
            : base()
		{ }

		/// <summary>
		/// Gets the description of the descriptor.
		/// </summary>
		protected override string Description
		{
			get
			{
                // For an extraction step the description stays generic rather than using the
                // uploading wording.
                if (StepType == AutomationDescriptorType.Extraction)
				{
					return "visibility";
				}
				else
				{
					return string.Format("{0} uploading", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
				}
			}
		}

		/// <summary>
		/// Gets a failure message.
		/// </summary>
		protected override string FailureMessage
		{
			get	{   return "Async upload uploading verification failed";  }
		}

		/// <summary>
		/// Returns the quick verifications for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[]
			{
				new UploadingQuickTask()
			};
		}

		/// <summary>
		/// Extracts the data needed to verify.
		/// </summary>
		/// <param name="targetHost"></param>
		/// <param name="dataStore"></param>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// The key "Uploading" differs from the property name IsUploading, and Verify must use
			// the same key.
			dataStore.Add("Uploading", ControlElement.As<RadAsyncUpload>().IsUploading);
		}

		/// <summary>
		/// Uses the extracted data to verify.
		/// </summary>
		/// <param name="dataStore"></param>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            // The choice is folded into the expected value, because the boolean helper ignores
            // IsOrIsNot.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actualValue = dataStore.GetValue<bool>("Uploading");

			return GenerateVerificationResult(actualValue, expectedValue);
		}

		#region Code Generation

		/// <summary>
		/// Generates the code for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
		public override void ToCode()
		{
            // The wait form waits for IsUploading to become true even when IsOrIsNot is Is Not.
            ToCode(typeof(RadAsyncUpload), "IsUploading");
		}

		#endregion

	}
}
