/*
 * Verification step that compares the number of items in a RadFilter against an expected number,
 * using the comparison chosen in the base number comparer. At run time ExtractData stores
 * AllItems.Count under the key "ItemCount". Verify reads that value back and compares it with the
 * ItemCount property, obtained through BindData. The same string names the property, the stored
 * value and the target in generated code, so these names must stay in step. Both constructors
 * register RadFilter under the descriptor's control name.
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
    /// Verifies the RadFilterItem count at the particular level.
    /// </summary>
	[Serializable]
    [DataContract(Name = "FilterItemCountVerificationDescriptor")]
    public class FilterItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int count;

        public FilterItemCountVerificationDescriptor(Element filter, int count)
            : base("RadFilter", filter)
        {
            this.count = count;

            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilter));
        }

		public FilterItemCountVerificationDescriptor()
			: base("RadFilter")
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilter));
        }

        [SentenceParam(Template = "", IsExtractedValue = true)]
        [DataDriven]
        [Category("Behavior")]
        [Description("The item count.")]
        [DataMember(Name = "ItemCount")]
        public int ItemCount
        {
            get { return this.count; }
            set
            {
                this.count = value;
                this.OnPropertyChanged("ItemCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "item count";
                }
                else
                {
                    // Example: with ItemCount 5 the text reads " item count '<CompareType>' '5'.";
                    // extraction steps show only the noun phrase.
                    return string.Format(" item count '{0}' '{1}'.", this.CompareType.ToString(), this.ItemCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format(": item count '{0}' verification failed", this.CompareType); }
        }

        public override void ExtractData(global::ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadFilter filter = this.ControlElement.As<RadFilter>();

            // The key "ItemCount" must match the key that Verify reads.
            dataStore.Add("ItemCount", filter.AllItems.Count);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("ItemCount");
            // The expected value is looked up through BindData under the property name, which fits
            // the DataDriven mark on ItemCount; the index and level descriptors read their
            // property directly instead.
            int expected = this.BindData<int>("ItemCount");
            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FilterItemCountQuickTask() };
        }

        public override void ToCode()
        {
            // Emits code that reads AllItems.Count on a RadFilter and compares it with ItemCount;
            // among the shown descriptors, only this ToCode call passes the extra true argument.
            this.ToCode(typeof(RadFilter), "AllItems.Count",  "ItemCount", true);
        }
    }
}
