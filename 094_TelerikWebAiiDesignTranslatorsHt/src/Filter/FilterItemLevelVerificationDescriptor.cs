/*
 * Verification step that compares a filter item's ItemLevel with an expected number through the
 * base number comparer. ExtractData stores ItemLevel under the key "Level", and Verify reads it
 * back and compares it with the Level property. ToCode writes the equivalent ItemLevel check. Both
 * constructors register RadFilterItem under the control name, so the element is handled as a
 * filter item.
 */
using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.ComponentModel;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;
namespace Telerik.WebAii.Design.Translators.Html.Filter
{
    /// <summary>
    /// Verifies the level of RadFilterItem.
    /// </summary>
	[Serializable]
    [DataContract(Name = "FilterItemLevelVerificationDescriptor")]
    public class FilterItemLevelVerificationDescriptor : NumberComparerVerificationDescriptor
	{
	    private int level;
		
		/// <summary>
		/// As in the index descriptor, the base constructor receives only the element, not a
		/// control name.
		/// </summary>
		public FilterItemLevelVerificationDescriptor(Element filterItem, int level)
            : base(filterItem)
		{
			this.level = level;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
		}

		public FilterItemLevelVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
		}

        [SentenceParam(Template = "", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The current item level.")]
        [DataMember(Name = "Level")]
        public int Level
        {
            get { return this.level; }
            set
            {
                this.level = value;
                this.OnPropertyChanged("Level");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadFilterItem level";
                }
                else
                {
                    // Example: Level 1 gives "RadFilterItem level is '1'"; extraction steps show
                    // only the noun.
                    return string.Format("RadFilterItem level is '{0}'", this.level.ToString());
                }
            }
        }

        protected override string FailureMessage
        {
            get { return "RadFilter item level verification failed."; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FilterItemLevelQuickTask() };
        }

        public override void ExtractData(global::ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadFilterItem filterItem = this.ControlElement.As<RadFilterItem>();

            // The key "Level" is shared with Verify and with the property name passed to ToCode.
            dataStore.Add("Level", filterItem.ItemLevel);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("Level");
            // Level is not DataDriven, so the expected value is the property as set, with no
            // BindData lookup.
            int expected = this.Level;

            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadFilterItem), "ItemLevel", "Level");
        }
    }
}
