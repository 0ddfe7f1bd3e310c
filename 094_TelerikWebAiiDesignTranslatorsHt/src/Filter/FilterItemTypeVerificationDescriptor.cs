/*
 * Verification step that checks whether a filter item's ItemType is, or is not, an expected
 * FilterItemType, using the base is/is-not logic. ExtractData stores the current ItemType under
 * "ItemType", and Verify compares the stored and expected values by their enum names as strings.
 * ToCode emits the same check, typed as FilterItemType. Both constructors register RadFilterItem
 * as the target control type.
 */
using System;
using System.Drawing.Design;
using ArtOfTest.WebAii;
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
    /// Verifies the item type.
    /// </summary>
	[Serializable]
    [DataContract(Name = "FilterItemTypeVerificationDescriptor")]
    public class FilterItemTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private FilterItemType itemType;

        public FilterItemTypeVerificationDescriptor(Element filterItem, FilterItemType itemType)
            : base(filterItem)
        {
            this.itemType = itemType;

            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
        }

		public FilterItemTypeVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
        }


        [SentenceParam(Template = "", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The current item type.")]
        [DataMember(Name = "ItemType")]
        public FilterItemType ItemType
        {
            get { return this.itemType; }
            set
            {
                this.itemType = value;
                this.OnPropertyChanged("FilterItemType");
            }
        }

        /// <summary>
        /// Overridden to return true; the number and string descriptors in this folder keep the
        /// base value.
        /// </summary>
        public override bool SupportsExtraction
        {
            get { return true; }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "item type";
                }
                else
                {
                    // Example: IsOrIsNot set to Is with ItemType Group gives "item type 'is'
                    // 'Group'"; any IsOrIsNot value other than Is prints "is not".
                    return string.Format("item type '{0}' '{1}'", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.ItemType.ToString());
                }
            }
        }

        protected override string FailureMessage
        {
            get { return "RadFilter item type verification failed."; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FilterItemTypeQuickTask() };
        }

        public override void ExtractData(global::ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadFilterItem filterItem = this.ControlElement.As<RadFilterItem>();

            dataStore.Add("ItemType", filterItem.ItemType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            FilterItemType actual = dataStore.GetValue<FilterItemType>("ItemType");
            FilterItemType expected = this.ItemType;

            // Both values are passed as enum names, for example "Group" against "Expression", and
            // the base is/is-not logic decides the result.
            return GenerateVerificationResult(actual.ToString(), expected.ToString());
        }

        public override void ToCode()
        {
            // Unlike the numeric descriptors, code generation receives the enum type and the
            // expected value, so the emitted check compares FilterItemType values.
            this.ToCode(typeof(RadFilterItem), "ItemType", typeof(FilterItemType), this.ItemType);
        }
    }
}
