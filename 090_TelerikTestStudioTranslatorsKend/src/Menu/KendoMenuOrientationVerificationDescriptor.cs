/*
 * Verification step that checks whether a Kendo menu's orientation is or is not a chosen value.
 * The constructor captures the expected orientation, usually from the quick task. ExtractData
 * reads the live orientation from the menu into the value store under "OrientationType". Verify
 * reads that key back and compares the two values by their enum names. ToCode emits the same check
 * as code, bound to the Orientation property.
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
	[DataContract(Name = "KendoMenuOrientationVerificationDescriptor")]
	[Serializable()]
	public class KendoMenuOrientationVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
	{
		/// <summary>
		/// Expected orientation, set by the constructor or through Orientation; the parameterless
		/// constructor leaves it at the enum's default value.
		/// </summary>
		private MenuOrientationType type;

		public KendoMenuOrientationVerificationDescriptor()
			: base() {}

		public KendoMenuOrientationVerificationDescriptor(Element menuElement, MenuOrientationType type)
			: base(menuElement)
		{
			this.type = type;
			// Registers the control name against KendoMenu so the step resolves the element
			// through the menu wrapper type.
			base.TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoMenu));
		}
		
		[DataMember(Name = "Orientation")]
		[Description("The Menu orientation type.")]
		[Category("Behavior")]
		public MenuOrientationType Orientation
		{
			get
			{
				return type;
			}

			set
			{
				type = value;
				OnPropertyChanged("Orientation");
			}
		}

		#region Abstract property implementations

		protected override string Description
		{
			get
			{
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return "orientation";
				}
				else
				{
					// For Is and an orientation X this yields "orientation is 'X'."; IsNot changes
					// "is" to "is not".
					return string.Format("orientation {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", Orientation);
				}
			}
		}

		protected override string FailureMessage
		{
			get { return "Menu orientation verification failed"; }
		}
		#endregion

		public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
		{
			MenuOrientationType type = this.ControlElement.As<KendoMenu>().OrientationType;
			// The key must match the one Verify reads; renaming either side breaks the lookup.
			dataStore.Add("OrientationType", type);
		}

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Both sides go through ToString, so the comparison is on the enum member name rather
			// than the numeric value.
			string actualValue = this.Orientation.ToString();
			string expectedValue = dataStore.GetValue<MenuOrientationType>("OrientationType").ToString();

			return GenerateVerificationResult(expectedValue, actualValue);
		}

		public override void ToCode()
		{
			ToCode(typeof(KendoMenu), "OrientationType", typeof(MenuOrientationType), BindDataCode("Orientation"));
		}

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new MenuOrientationQuickTask() };
		}
	}
}
