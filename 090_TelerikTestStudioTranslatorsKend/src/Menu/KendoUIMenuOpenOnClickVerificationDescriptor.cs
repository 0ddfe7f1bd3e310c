/*
 * Verification step that checks whether a Kendo menu opens its items on click. It keeps no
 * expected value of its own: the constructor maps the boolean onto IsOrIsNot. ExtractData stores
 * the menu's openOnClick flag under "openOnClick". Verify turns IsOrIsNot back into a boolean and
 * compares it with the stored flag.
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
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
	[DataContract(Name = "KendoUIMenuOpenOnClickVerificationDescriptor")]
    [Serializable()]
	public class KendoUIMenuOpenOnClickVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
		public KendoUIMenuOpenOnClickVerificationDescriptor(): base()
        { }

		public KendoUIMenuOpenOnClickVerificationDescriptor(Element menuElement, bool value): base(menuElement)
        {
			// true becomes Is and false becomes IsNot; Verify depends on this mapping to recover
			// the expected value.
			IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoMenu));
        }

		protected override string Description
		{
			get
			{
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return "OpenOnClick property";
				}
				else
				{
					// For IsNot this reads "OpenOnClick property is not true.".
					return string.Format("OpenOnClick property {0} true.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
				}
			}
		}

        protected override string FailureMessage
        {
			get { return "Menu OpenOnClick verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
			// The key is lower case and must match the one Verify reads exactly.
			dataStore.Add("openOnClick", this.ControlElement.As<KendoMenu>().openOnClick);
        }

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Example: a step built with false holds IsNot, so value is false and the check passes
			// when the menu reports openOnClick as false.
			bool value = IsOrIsNot == SimpleBooleanLogic.Is;
			bool openOnClick = dataStore.GetValue<bool>("openOnClick");

			return GenerateVerificationResult(openOnClick, value);
		}

        public override void ToCode()
        {
			ToCode(typeof(KendoMenu), "openOnClick");
        }

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new OpenOnClickQuickTask() };
		}
    }
}
