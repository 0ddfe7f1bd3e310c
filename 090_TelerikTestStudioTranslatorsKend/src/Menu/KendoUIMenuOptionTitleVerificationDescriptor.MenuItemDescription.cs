/*
 * Verification step that compares the visible title of one Kendo menu option with an expected
 * string, using the chosen CompareType. The constructor stores the title and targets the
 * KendoMenuOption wrapper. ExtractData reads the option's MenuOptionTitle into the value store
 * under "MenuOptionTitle". Verify compares that with the expected text obtained through BindData.
 * MenuOptionTitleQuickTask creates this step only when the option has a non-empty title.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
	[DataContract(Name = "KendoUIMenuOptionTitleVerificationDescriptor")]
	[Serializable()]
	public class KendoUIMenuOptionTitleVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
	{
		/// <summary>
		/// Expected title; null after the parameterless constructor until MenuOptionTitle is set.
		/// </summary>
		string title;

		public KendoUIMenuOptionTitleVerificationDescriptor()
			: base() { }

		public KendoUIMenuOptionTitleVerificationDescriptor(Element kendoMenuOption, string title)
			: base(kendoMenuOption)
		{
			this.title = title;
			TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuOption));
		}

		/// <summary>
		/// The property is shown read-only in property grids through ReadOnly(true), while it is
		/// also marked DataDriven.
		/// </summary>
		[DataMember(Name = "MenuOptionTitle")]
		[DataDriven()]
		[Description("Get or set the text of the menu item.")]
		[ReadOnly(true)]
		[Category("Behavior")]
		public string MenuOptionTitle
		{
			get { return title; }
			set
			{
				title = value;
				OnPropertyChanged("MenuOptionTitle");
			}
		}

		protected override string Description
		{
			get
			{
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return string.Format("'{0}' index", MenuOptionTitle);
				}
				else
				{
					// With CompareType C and the title "Save" this reads "MenuOption title C
					// 'Save'".
					return string.Format("MenuOption title {0} '{1}'", CompareType, MenuOptionTitle);
				}
			}
		}

		protected override string FailureMessage
		{
			get { return "MenuOption title verification failed"; }
		}

		public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
		{
			string result = ControlElement.As<KendoMenuOption>().MenuOptionTitle;
			// All three of ExtractData, Verify and BindData rely on the key "MenuOptionTitle".
			dataStore.Add("MenuOptionTitle", result);
		}

		public override IQuickTask[] GetQuickTasks()
		{
			return new KendoUIQuickTask[] { new MenuOptionTitleQuickTask() };
		}

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			string actualValue = dataStore.GetValue<string>("MenuOptionTitle");
			string expectedValue = BindData<string>("MenuOptionTitle");
			return GenerateVerificationResult(actualValue, expectedValue);
		}

		public override void ToCode()
		{
			// The emitted code reads MenuOptionTitle from the KendoMenuOption wrapper.
			ToCode(typeof(KendoMenuOption), "MenuOptionTitle");
		}
	}
}
