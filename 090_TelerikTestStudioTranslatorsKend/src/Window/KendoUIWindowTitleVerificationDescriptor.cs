/*
 * Verification step that compares a KendoWindow's live title with an expected string, using the
 * compare type from the string-comparer base class. At run time ExtractData reads the page's title
 * into the value store under the key "Title". Verify then binds the expected value, which may come
 * from a data source, and compares it with that stored value. The same "Title" key joins the
 * stored value, the sentence parameter and the data member, so all of them must change together.
 * OnSentenceLoad fills in the compare type and the live title when a sentence opens without a
 * title set.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Window
{
	[Serializable]
	[DataContract(Name = "KendoUIWindowTitledVerificationDescriptor")]
	[Sentence("KendoWindow title", "Window title {CompareType} {Title}")]
	public class KendoUIWindowTitleVerificationDescriptor : KendoUIStringComparerVerificationDescriptor, IExtendedParamEditorInfo
	{
		private string expectedValue;

		public KendoUIWindowTitleVerificationDescriptor(Element kendoWindow, string expectedValue)
			: base(kendoWindow)
		{
			this.expectedValue = expectedValue;
			// Registers the control name as a KendoWindow so the step resolves its target as that
			// wrapper type.
			TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
		}

		/// <summary>
		/// Parameterless constructor for deserialization; it leaves the expected title null and
		/// registers no control type.
		/// </summary>
		public KendoUIWindowTitleVerificationDescriptor()
			: base()
		{
		}

		#region editor properties
		[DataDriven]
		[Category(CommonConstants.DescriptorPropertyCategory)]
		[Description("The title of the KendoWindow.")]
		[SentenceParam("Title?", IsExtractedValue = true)]
		[DataMember(Name = "Title")]
		public string Title
		{
			get { return expectedValue; }
			set
			{
				// Setting Title raises a change notice named "Title" so editors bound to the
				// sentence see the new value.
				expectedValue = value;
				OnPropertyChanged("Title");
			}
		}

		#endregion

		protected override string Description
		{
			get
			{
				// Verification steps show only the word "title"; other step types get the full
				// sentence, for example a title "Home" gives "KendoWindow title '<compare type>'
				// 'Home'.".
				if (StepType == AutomationDescriptorType.Verification)
				{
					return "title";
				}
				return string.Format("KendoWindow title {0} '{1}'.",
									 "'" + CompareType + "'",
									 Title);
				
			}
		}

		protected override string FailureMessage
		{
			get { return "KendoWindow: Title verification failed"; }
		}

		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// The key here must match the one Verify reads, or the comparison finds no current
			// title.
			dataStore.Add("Title", ControlElement.As<KendoWindow>().Title);
		}

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// BindData resolves "Title" through data binding, so a data-driven run can supply a
			// different expected title than the recorded one.
			string expected = BindData<String>("Title");
			string current = dataStore.GetValue<string>("Title");
			return GenerateVerificationResult(current, expected);
		}

		public override IQuickTask[] GetQuickTasks()
		{
			// Offers a single quick task, which builds a new instance of this descriptor from the
			// window's current title.
			return new[] { new TitleQuickTask() };
		}

		public override void ToCode()
		{
			ToCode(typeof(KendoWindow), "Title");
		}

		#region IExtendedParamEditorInfo Members

		public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
		{
			
		}

		public void OnParameterChanged(SentenceParam param, Sentence con)
		{

		}

		public void OnSentenceLoad(Sentence con)
		{
			// Prefills only for a live descriptor with no title yet, so a title the user already
			// set is never overwritten.
			if (con.HasLiveDescriptor && !con.Params["Title"].IsSet)
			{
				con.Params["CompareType"].Value = CompareType;
				con.Params["Title"].Value = ControlElement.As<KendoWindow>().Title;
			}
		}

		#endregion
	}
}
