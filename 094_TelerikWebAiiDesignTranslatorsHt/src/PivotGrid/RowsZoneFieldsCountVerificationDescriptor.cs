/*
 * Defines a serializable verification step that compares the field count of a pivot grid rows zone
 * against an expected number. The live count is stored under "FieldsCount" by ExtractData, read
 * back in Verify together with the bound expected value, and compared by the numeric comparer base
 * class. It also fills the sentence parameter FieldsCount from the live zone when a sentence
 * loads, and offers RowsZoneFieldsCountQuickTask as its quick task. The sentence template uses the
 * CompareType and FieldsCount parameters.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the fields count in a PivotGridRowsZone control in the browser.</summary>
    [Serializable]
    [Sentence("FieldsCount", "RowsZone fields count {CompareType} {FieldsCount}")]
    [DataContract(Name = "RowsZoneFieldsCountVerificationDescriptor")]
    public class RowsZoneFieldsCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Private Members

        /// <summary>
        /// The expected field count, read and written through FieldsCount; 0 when created without a
        /// count.
        /// </summary>
        int count;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Receives the rows zone element and the expected count, normally the one a quick task
        /// read.
        /// </summary>
        public RowsZoneFieldsCountVerificationDescriptor(Element rowsZone, int count)
            : base("RadPivotGridRowsZone", rowsZone)
        {
            this.count = count;

            // Both constructors register PivotGridRowsZone under the control name so the target
            // element can be treated as that type.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridRowsZone));
        }

        /// <summary>
        /// Leaves the expected count at 0 until FieldsCount is set.
        /// </summary>
        public RowsZoneFieldsCountVerificationDescriptor()
            : base("RadPivotGridRowsZone")
        {
            base.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridRowsZone));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// "FieldsCount" is the data member name, the sentence parameter name, the data store key
        /// and the binding name; all must stay identical for extraction, verification and sentence
        /// loading to meet.
        /// </summary>
        [DataMember(Name = "FieldsCount")]
        [Category("Behavior")]
        [Description("The fields count.")]
        [DataDriven]
        [SentenceParam("count?", IsExtractedValue = true)]
        public int FieldsCount
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
                // The change notification uses the property's own name after the new count is
                // stored.
                OnPropertyChanged("FieldsCount");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show only a label. Other steps include the comparison and the value;
                // for example, a count of 3 ends the text with "'3'."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("RowsZone fields count");
                }

                // The comparison type is formatted by its ToString value inside quotes, followed
                // by the expected count.
                return string.Format("RowsZone fields count '{0}' '{1}'.", CompareType.ToString(), this.FieldsCount);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The failure text names the control type and the comparison type, not the
                // expected or actual counts.
                return string.Format("RadPivotGridRowsZone: fields count '{0}' verification failed", CompareType);
            }
        }
        #endregion

        #region Public Override Methods

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridRowsZone control = this.ControlElement.As<PivotGridRowsZone>();
            // The count is read from the live zone at run time, so it can differ from the count
            // captured by the quick task.
            dataStore.Add("FieldsCount", control.FieldsCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int originalValue = dataStore.GetValue<int>("FieldsCount");
            // BindData provides the expected count by the same name, letting data binding replace
            // the stored value.
            int boundValue = BindData<int>("FieldsCount");

            // Extracted value first, expected value second; the base class applies CompareType to
            // the pair.
            return this.GenerateVerificationResult(originalValue, boundValue);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // A fresh quick task is created on each call.
            return new IQuickTask[] { new RowsZoneFieldsCountQuickTask() };
        }

        public override void ToCode()
        {
            // Passes the control type, then the property name twice, as the base ToCode overload
            // expects.
            base.ToCode(typeof(PivotGridRowsZone), "FieldsCount", "FieldsCount");
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Does nothing; the interface requires it.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Does nothing, so parameter edits in the sentence trigger no extra work here.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Pre-fills the sentence's FieldsCount parameter with the count read from the live
            // zone at load time; this assumes the Params collection has a FieldsCount entry, as
            // the Sentence attribute template names one.
            context.Params["FieldsCount"].Value = this.ControlElement.As<PivotGridRowsZone>().FieldsCount;
        }

        #endregion
    }
}
