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
	/// This verification specifies whether a certain file's progress bar is shown.
	/// </summary>
	[Serializable]
	[DataContract(Name = "InlineProgressVisibleVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
	public class InlineProgressVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		private string fileName;

		/// <summary>
		/// Selects which file's inline progress is checked in ExtractData and in the generated
		/// code, unlike fileName, which appears nowhere in the logic.
		/// </summary>
		private int index;

		/// <summary>
		/// Constructs the object using an AsyncUpload element and settings values.
		/// </summary>
		/// <param name="upload"></param>
		/// <param name="value">If true the verification is "Is".</param>
		/// <param name="fileIndex"></param>
		/// <param name="name"></param>
		public InlineProgressVisibleVerificationDescriptor(Element upload, bool value,
			int fileIndex, string name)
			: base(upload)
		{
			// A true value becomes Is and a false value becomes Is Not.
			this.IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
			base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadAsyncUpload));
			this.index = fileIndex;
			this.fileName = name;
		}


		/// <summary>
		/// Constructs an empty object, usually used when extracting the descriptor from a step.
		/// </summary>
		public InlineProgressVisibleVerificationDescriptor()
			: base()
		{ }

		#region Properties

		/// <summary>
		/// The index of the file, for which to verify progress bar visibility.
		/// </summary>
		[Category("Behavior")]
		[DataDriven]
		[DataMember(Name = "Index")]
		[Description("Uploaded file index.")]
		public int Index
		{
			get {   return this.index;  }
			set
			{
				this.index = value;
				OnPropertyChanged("Index");
			}
		}

		/// <summary>
		/// The name of the file to specify progress visibility for.
		/// </summary>
		[Category("Behavior")]
		[DataMember(Name = "FileName")]
		[Description("Uploaded file name.")]
		[DataDriven]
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
				if (this.StepType == AutomationDescriptorType.Extraction)
				{
					return "visibility";
				}
				else
				{
					// The description shows the index rather than the file name, because the index
					// is what the check actually uses.
					return string.Format("inline progress {0} visible for file {1}",
                            (this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"),
                                this.Index);
				}
			}
		}

		/// <summary>
		/// Gets a failure message.
		/// </summary>
		protected override string FailureMessage
		{
			get	{   return "Async upload inline progress visible verification failed";  }
		}

		#endregion

		/// <summary>
		/// Returns the quick verifications for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[]
			{
				new InlineProgressVisibleQuickTask()
			};
		}

		/// <summary>
		/// Extracts the data needed to verify.
		/// </summary>
		/// <param name="targetHost"></param>
		/// <param name="dataStore"></param>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// The index goes to the control unchanged; this class adds no range check, so an index
			// with no matching file is handled by the control wrapper.
			dataStore.Add("InlineProgressVisible", this.ControlElement.As<RadAsyncUpload>().InlineProgressShownForFile(this.Index));
		}

		/// <summary>
		/// Uses the extracted data to verify.
		/// </summary>
		/// <param name="dataStore"></param>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// The expected value carries the Is or Is Not choice, because the boolean result
			// helper compares the booleans directly.
			bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;
			bool actualValue = dataStore.GetValue<bool>("InlineProgressVisible");

			return this.GenerateVerificationResult(actualValue, expectedValue);
		}

		#region Code Generation

		/// <summary>
		/// Generates the code for this descriptor.
		/// </summary>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.AsyncUpload"/>
		public override void ToCode()
		{
			// The index is written into the generated source as a literal, e.g. 2 becomes
			// InlineProgressShownForFile(2). Being a literal, it is fixed at generation time and
			// data binding does not reach the generated code.
			CodeSnippetExpression arg = new CodeSnippetExpression(index.ToString());

			// With Is Not this becomes Assert.IsFalse on the call, and a wait step waits for the
			// call to return true.
			ToCodeBoolMethod(typeof(RadAsyncUpload),"InlineProgressShownForFile", new CodeExpression[]{arg});
		}

		#endregion

	}
}
