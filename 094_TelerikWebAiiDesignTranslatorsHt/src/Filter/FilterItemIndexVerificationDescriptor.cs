/*
 * Verification step that compares a filter item's ItemIndex with an expected number. ExtractData
 * stores ItemIndex under "Index", and Verify compares it with the Index property using the base
 * number comparison. ToCode emits the same ItemIndex-to-Index check as code. Both constructors
 * register RadFilterItem as the target control type.
 */
using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;
namespace Telerik.WebAii.Design.Translators.Html.Filter
{
    /// <summary>
    /// Verifies the index of RadFilterItem.
    /// </summary>
	[Serializable]
    [DataContract(Name = "FilterItemIndexVerificationDescriptor")]
    public class FilterItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor
	{
	    private int index;
		
		/// <summary>
		/// Unlike the count and settings descriptors, this passes only the element to the base
		/// constructor, with no control name.
		/// </summary>
		public FilterItemIndexVerificationDescriptor(Element filterItem, int index)
            : base(filterItem)
		{
			this.index = index;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
		}

		public FilterItemIndexVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
		}

        [SentenceParam(Template = "", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The item index in the current group")]
        [DataMember(Name = "Index")]
		public int Index
		{
            get { return this.index; }
			set
			{
				this.index = value;
				this.OnPropertyChanged("Index");
			}
		}

		protected override string Description
		{
            get
            {
				if (this.StepType == AutomationDescriptorType.Extraction)
				{
                    return "RadFilter FilterItem index";
				}
                else
                {
                    // Example: Index 2 gives "RadFilter FilterItem index is '2'"; extraction steps
                    // show only the name.
                    return string.Format("RadFilter FilterItem index is '{0}'", this.index.ToString());
                }
            }
		}

        protected override string FailureMessage
        {
            get { return "RadFilter item index verification failed."; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FilterItemIndexQuickTask() };
        }

        public override void ExtractData(global::ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            RadFilterItem filterItem = ControlElement.As<RadFilterItem>();

            // The key "Index" is shared with Verify and is also the property name given to ToCode.
            dataStore.Add("Index", filterItem.ItemIndex);
		}

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            int actual = dataStore.GetValue<int>("Index");
			// Index is not marked DataDriven, so the expected value is the property itself and not
			// a BindData lookup.
			int expected = this.Index;

            return GenerateVerificationResult(actual, expected);
		}
        
        public override void ToCode()
        {
            ToCode(typeof(RadFilterItem), "ItemIndex", "Index");
        }
	}
}
