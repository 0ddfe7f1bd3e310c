/*
 * Verification step that compares one text setting of a filter item (its expression, its field or
 * its group operator) against an expected string, using the base string comparer. SettingsType
 * selects which setting ExtractData reads, and that text is stored under "SettingsType" together
 * with the item's level and index. Verify compares the text with SettingValue and copies the
 * extracted level and index onto the step, so that its messages name the item that was found.
 * Three quick tasks, one per setting, create this descriptor.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;
using ArtOfTest.Common;
namespace Telerik.WebAii.Design.Translators.Html.Filter
{
    /// <summary>
    /// Verifies the operator, field or expression in the underlying FilterItem instance.
    /// </summary>
	[Serializable]
    [DataContract(Name = "FilterItemSettingsVerificationDescriptor")]
    public class FilterItemSettingsVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private FilterSettingsType filterSettingsType;
        private string settingValue;
        /// <summary>
        /// Level and index only label the item in Description and FailureMessage; Verify overwrites
        /// both with extracted values.
        /// </summary>
        private int level;
        private int index;

        public FilterItemSettingsVerificationDescriptor(Element filterItem, FilterSettingsType filterSettingsType, string settingValue, int index, int level)
            : base("RadFilterItem", filterItem)
        {
            this.filterSettingsType = filterSettingsType;
            this.settingValue = settingValue;
            this.level = level;
            this.index = index;

            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
        }

		public FilterItemSettingsVerificationDescriptor()
			: base("RadFilterItem")
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFilterItem));
        }

        [SentenceParam(Template = "", IsExtractedValue = true)]
        [PrimaryProperty]
        [Category("Behavior")]
        [Description("The type of the settings to be compared.")]
        [DataMember(Name = "SettingsType")]
        public FilterSettingsType SettingsType
        {
            get { return this.filterSettingsType; }
            set
            {
                this.filterSettingsType = value;
                this.OnPropertyChanged("SettingsType");
            }
        }

        [SentenceParam(Template = "value?", IsExtractedValue = true)]
        [DataDriven]
        [Category("Behavior")]
        [Description("The value of the setting.")]
        [DataMember(Name = "SettingValue")]
        public string SettingValue
        {
            get { return this.settingValue; }
            set
            {
                this.settingValue = value;
                this.OnPropertyChanged("SettingValue");
            }
        }

        [PrimaryProperty]
        [Category("Behavior")]
        [Description("The level of the Filter item. Used only for description.")]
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

        [PrimaryProperty]
        [Category("Behavior")]
        [Description("The index of the Filter item. Used only for description.")]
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
                    // Example: level 0, index 1 and Expression give "Item on level '0' with index
                    // '1' 'Expression'"; verification steps also append the compare type and the
                    // expected value.
                    return string.Format("Item on level '{0}' with index '{1}' '{2}'", this.Level, this.Index, this.SettingsType);
                }
                else
                {
                    return string.Format("Item on level '{0}' with index '{1}' '{2}' '{3}' '{4}'", this.Level, this.Index, this.SettingsType, this.CompareType, this.SettingValue);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format(": filter item on level '{0}' with index '{1}' '{2}' verification failed", this.Level, this.Index, this.SettingsType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task per settings type; each returns false from Initialize when the item's
            // type lacks that setting.
            return new IQuickTask[] { new OperatorTextQuickTask(), 
                                      new ExpressionTextQuickTask(),
                                      new FiledTextQuickTask() };
        }

        public override void ExtractData(global::ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadFilterItem filterItem = this.ControlElement.As<RadFilterItem>();

            // Expression and Field read the item as an expression item, and Operator reads it as a
            // group item; the quick tasks check the item type before they create the step. For a
            // SettingsType value with no case here, nothing is stored under this key.
            switch (this.SettingsType)
            {
                case FilterSettingsType.Expression:
                    // The setting text is stored under the key "SettingsType", not "SettingValue",
                    // and Verify reads that same key.
                    dataStore.Add("SettingsType", filterItem.BaseElement.As<RadFilterExpressionItem>().Expression);
                    break;

                case FilterSettingsType.Field:
                    dataStore.Add("SettingsType", filterItem.BaseElement.As<RadFilterExpressionItem>().Field);
                    break;

                case FilterSettingsType.Operator:
                    dataStore.Add("SettingsType", filterItem.BaseElement.As<RadFilterGroupItem>().Operator);
                    break;
            }

            // Level and index are stored for every settings type, so that Verify can refresh the
            // description fields.
            dataStore.Add("Level", filterItem.ItemLevel);
            dataStore.Add("Index", filterItem.ItemIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("SettingsType");
            // SettingValue is DataDriven, so the expected text comes through BindData.
            string expected = this.BindData<string>("SettingValue");
            // Assigning through the properties raises change notifications and makes the failure
            // text describe the item actually checked; for example, an extracted level 2 replaces
            // a recorded level 1.
            this.Level = dataStore.GetValue<int>("Level");
            this.Index = dataStore.GetValue<int>("Index");
            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // The enum name of the settings type, such as "Operator", is passed as the member to
            // read, with SettingValue as the compared property.
            this.ToCode(typeof(RadFilterItem), this.SettingsType.ToString(), "SettingValue");
        }
    }
}
