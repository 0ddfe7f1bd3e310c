/*
 * Verification step that compares the number of root items in a Kendo menu with an expected count,
 * using the comparison in CompareType. ExtractData counts the menu's AllMenus collection and
 * stores the result under "MenuItemsCount". Verify reads that number back and gets the expected
 * count through BindData on the MenuItemsCount property, which is marked DataDriven.
 * ItemsCountQuickTask creates this step with the count it read when the element was picked.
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
	[DataContract(Name = "KendoUIMenuItemsCountVerificationDescriptor")]
    [Serializable()]
	public class KendoUIMenuItemsCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
		/// <summary>
		/// Expected item count behind MenuItemsCount; zero when built by the parameterless
		/// constructor.
		/// </summary>
		private int count;

		public KendoUIMenuItemsCountVerificationDescriptor(): base()
        { }

		public KendoUIMenuItemsCountVerificationDescriptor(Element kendoMenu, int count): base(kendoMenu)
        {
			this.count = count;
			base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenu));
        }

		[DataMember(Name = "MenuItemsCount")]
		[DataDriven()]
		[Description("Get or set the items count of the Menu.")]
		[Category("Behavior")]
		public int MenuItemsCount
		{
			get { return count; }
			set
			{
				count = value;
				OnPropertyChanged("MenuItemsCount");
			}
		}

		protected override string Description
		{
			get
			{
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return "MenuItems Count";
				} 
				else
				{
					// With CompareType C and a count of 4 this reads "Menu root items count 'C'
					// '4'".
					return string.Format("Menu root items count '{0}' '{1}'", CompareType, MenuItemsCount);
				}
			}
		}

        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
			int result = ControlElement.As<KendoMenu>().AllMenus.Count;
			// Stored under the same key that Verify and BindData use.
			dataStore.Add("MenuItemsCount", result);
        }
		
        protected override string FailureMessage
        {
			get { return "MenuItems count verification failed"; }
        }

		/// <summary>
        /// Return the quick tasks
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
			// A KendoUIQuickTask array is returned as IQuickTask[] through array covariance.
			// Storing any other IQuickTask into it would throw ArrayTypeMismatchException.
			return new KendoUIQuickTask[] { new ItemsCountQuickTask() };
			}
		
		
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			int actualValue = dataStore.GetValue<int>("MenuItemsCount");
			int expectedValue = BindData<int>("MenuItemsCount");
			return GenerateVerificationResult(actualValue, expectedValue);
		}
		
		public override void ToCode()
        {
			// The emitted code reads AllMenus.Count on the KendoMenu wrapper and compares it with
			// MenuItemsCount.
			ToCode(typeof(KendoMenu), "AllMenus.Count", "MenuItemsCount", true);
		}
    }
}
