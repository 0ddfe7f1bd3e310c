/*
 * Builds a verification step for how many fields a pivot grid filter zone holds. ExtractData reads
 * the live count from the control into the value store under "FieldsCount". Verify reads that
 * value back and compares it with the expected count obtained from BindData under the same name.
 * Both constructors register the "RadPivotGridFilterZone" control type, but only the
 * element-taking one seeds the expected count. OnSentenceLoad lets a sentence editor fill the
 * count from the live control when the step is opened.
 */
#region Using&Attributes

using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

#endregion
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "FilterZoneFieldsCountVerificationDescriptor")]
    [Sentence("FieldsCount", "FilterZone fields count {CompareType} {FieldsCount}")]
    [Serializable]
    public class FilterZoneFieldsCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Private Variables
        /// <summary>
        /// Backing value of FieldsCount; the parameterless constructor leaves it at 0 until the
        /// property is set.
        /// </summary>
        private int count;
        #endregion

        #region Constructors
        /// <summary>
        /// Writes the expected count straight into the field, so no property-changed notification
        /// is raised during construction.
        /// </summary>
        public FilterZoneFieldsCountVerificationDescriptor(Element filterZone, int count)
          : base("RadPivotGridFilterZone", filterZone)
        {
            this.count = count;
            this.TargetsCustomControlTypes.Add("RadPivotGridFilterZone", typeof(PivotGridFilterZone));
        }

        public FilterZoneFieldsCountVerificationDescriptor()
          : base("RadPivotGridFilterZone")
        {
            this.TargetsCustomControlTypes.Add("RadPivotGridFilterZone", typeof(PivotGridFilterZone));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The name "FieldsCount" must stay equal to the {FieldsCount} placeholder in the class's
        /// Sentence attribute and to the name Verify passes to BindData.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "FieldsCount")]
        [DataDriven()]
        [Description("The fields count.")]
        [SentenceParam("count?", IsExtractedValue = true)]
        public int FieldsCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("FieldsCount");
            }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                // Extraction steps only read the value, so their text leaves out the comparison
                // and the expected count; for a verification with count 3 the text ends in '3'.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("FilterZone fields count");
                else
                    return string.Format("FilterZone fields count '{0}' '{1}'.", this.CompareType, this.FieldsCount);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGridFilterZone: fields count '{0}' verification failed", this.CompareType);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
                                           DescriptorValueStore dataStore)
        {
            PivotGridFilterZone radPivotGridFilterZone = this.ControlElement.As<PivotGridFilterZone>();
            // Verify reads the value back under this exact key, so the two strings must change
            // together.
            dataStore.Add("FieldsCount", radPivotGridFilterZone.FieldsCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The actual count comes from the store filled by ExtractData and the expected one
            // from BindData; both are ints, so no string conversion is involved.
            int extractedFieldsCount = dataStore.GetValue<int>("FieldsCount");
            int fieldsCount = this.BindData<int>("FieldsCount");

            // return results
            return this.GenerateVerificationResult(extractedFieldsCount, fieldsCount);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new FilterZoneFieldsCountQuickTask() });
        }

        public override void ToCode()
        {
            // Generates code against PivotGridFilterZone.FieldsCount, the same property
            // ExtractData reads.
            ToCode(typeof(PivotGridFilterZone), "FieldsCount", "FieldsCount");
        }
        #endregion

        #region Sentence Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Fills FieldsCount with the live count on load when a live descriptor is available
        /// and the parameter is not already set.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            // Because of the ||, the Params lookup is reached only when a live descriptor exists.
            if (!context.HasLiveDescriptor || context.Params["FieldsCount"].IsSet)
                return;
            // Reads the same live control through ControlElement that ExtractData uses, so the
            // prefilled count equals what an extraction would store.
            PivotGridFilterZone radPivotGridFilterZone = ControlElement.As<PivotGridFilterZone>();
            context.Params["FieldsCount"].Value = radPivotGridFilterZone.FieldsCount;
        }
        #endregion
    }
}
