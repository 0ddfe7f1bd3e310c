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
	/// This verification specifies whether a certain file's progress area is shown.
	/// </summary>
	[Serializable]
	[DataContract(Name = "ProgressAreaVisibleVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
	public class ProgressAreaVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		/// <summary>
		/// Held for the step description only; extraction, verification and generated code never
		/// read it.
		/// </summary>
		private string fileName;

		/// <summary>
		/// Constructs the object using an AsyncUpload element and settings values.
		/// </summary>
		/// <param name="upload"></param>
		/// <param name="value">If true the verification is "Is".</param>
		/// <param name="name">The name of the file to specify progress visible for.</param>
		public ProgressAreaVisibleVerificationDescriptor(Element upload, bool value, string name)
			: base(upload)
		{
			// A true value from the recorder becomes Is and a false value becomes Is Not, so one
			// constructor covers both checks.
			this.IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
			// Registers the control name against RadAsyncUpload so the generated code finds the
			// element as that wrapper type.
			base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadAsyncUpload));
			this.fileName = name;
		}

		/// <summary>
		/// Constructs an empty object, usually used when extracting the descriptor from a step.
		/// </summary>
		public ProgressAreaVisibleVerificationDescriptor()
			: base()
		{ }

		#region Properties

		/// <summary>
		/// The name of the file for which to verify progress area visibility.
		/// </summary>
		[Category("Behavior")]
		[DataDriven]
		[DataMember(Name = "FileName")]
		[Description("Uploaded file name.")]
		public string FileName
		{
			get {   return this.fileName;   }
			set
			{
				this.fileName = value;
				OnPropertyChanged("FileName");
			}
		}

		/// <summary>
		/// Gets the description of the descriptor.
		/// </summary>
		protected override string Description
		{
			get
			{
				// For an extraction step the description stays generic, because the progress area
				// wording would not fit that step.
				if (this.StepType == AutomationDescriptorType.Extraction)
				{
					return "visibility";
				}
				else
				{
					return string.Format("progress area {0} visible for file ({1})",
						(this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"), this.FileName);
				}
			}
		}

		/// <summary>
		/// Gets a failure message.
		/// </summary>
		protected override string FailureMessage
		{
			get	{   return "Async upload progress area visible verification failed";  }
		}

		#endregion //Properties

		/// <summary>
		/// Returns the quick verifications for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[]
			{
				new ProgressAreaVisibleQuickTask()
			};
		}

		/// <summary>
		/// Extracts the data needed to verify.
		/// </summary>
		/// <param name="targetHost"></param>
		/// <param name="dataStore"></param>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// Stores the live value under a key that Verify must read with the same name and type.
			dataStore.Add("ProgressAreaVisible", this.ControlElement.As<RadAsyncUpload>().ProgressAreaVisible);
		}

		/// <summary>
		/// Uses the extracted data to verify.
		/// </summary>
		/// <param name="dataStore"></param>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Folds the Is or Is Not choice into the expected boolean, which the boolean result
			// helper needs because it ignores IsOrIsNot.
			bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;
			bool actualValue = dataStore.GetValue<bool>("ProgressAreaVisible");

			return this.GenerateVerificationResult(actualValue, expectedValue);
		}

		#region Code Generation

		/// <summary>
		/// Generates the code for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
		public override void ToCode()
		{
			// The single-argument-set overload emits Assert.IsTrue or Assert.IsFalse on the
			// property.
			ToCode(typeof(RadAsyncUpload), "ProgressAreaVisible");
		}

		#endregion

	}
}
