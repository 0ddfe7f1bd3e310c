/*
 * Defines a serializable verification step that compares a pivot grid field's zone index against
 * an expected number. ExtractData stores the live index under the key "ZoneIndex"; Verify reads it
 * back, takes the bound expected value under the same name and lets the numeric comparer base
 * class decide the result. The expected index comes from the constructor, from the ZoneIndex
 * property, or from binding. GetQuickTasks offers FieldZoneIndexQuickTask, whose GetTask creates
 * this descriptor again.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the ZoneIndex property of the RadPivotField control in the browser.</summary>
    [Serializable]
    [DataContract(Name = "PivotGridFieldZoneIndexVerificationDescriptor")]
    public class PivotGridFieldZoneIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Private Members

        /// <summary>
        /// The expected zone index, exposed and serialized through ZoneIndex; 0 when the
        /// parameterless constructor is used.
        /// </summary>
        int index;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Takes the field element and the expected index captured by the quick task.
        /// </summary>
        public PivotGridFieldZoneIndexVerificationDescriptor(Element field, int index)
            : base("RadPivotField", field)
        {
            this.index = index;

            // Both constructors register the same control name and type, so the step resolves its
            // target as PivotGridField however it is created.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Leaves the expected index at 0 until ZoneIndex is set.
        /// </summary>
        public PivotGridFieldZoneIndexVerificationDescriptor()
            : base("RadPivotField")
        {
            base.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The data member name, the key used in ExtractData and Verify, and the name passed to
        /// BindData and ToCode are all "ZoneIndex"; renaming one without the others breaks the link
        /// between extracted and expected values.
        /// </summary>
        [DataMember(Name = "ZoneIndex")]
        [Category("Behavior")]
        [Description("The zone index.")]
        [DataDriven]
        [SentenceParam("", IsExtractedValue = true)]
        public int ZoneIndex
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                // Raises the change notification with the property's own name after the field is
                // updated.
                OnPropertyChanged("ZoneIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show only a label. Other steps include the comparison and the index;
                // for example, index 2 ends the text with "'2'."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "zone index";
                }

                return string.Format("zone index '{0}' '{1}'.", CompareType, this.ZoneIndex);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The comparison type is inserted into the failure text after the fixed control
                // name "RadPivotField".
                return string.Format("{0}: zone index '{1}' verification failed", "RadPivotField", CompareType);
            }
        }
        #endregion

        #region Public Override Methods

        public override IQuickTask[] GetQuickTasks()
        {
            // A new quick task instance is made on each call.
            return new IQuickTask[] { new FieldZoneIndexQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the zone index from the live element at run time, not the value captured at
            // construction.
            dataStore.Add("ZoneIndex", this.ControlElement.As<PivotGridField>().ZoneIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int originalValue = dataStore.GetValue<int>("ZoneIndex");
            // BindData supplies the expected value under the property name, so data-driven runs
            // can replace the stored index.
            int boundValue = BindData<int>("ZoneIndex");

            // The extracted value goes first and the expected value second, the order the base
            // comparer receives them in.
            return this.GenerateVerificationResult(originalValue, boundValue);
        }

        public override void ToCode()
        {
            // Only the control type and property name are passed; the base class builds the code
            // from them.
            ToCode(typeof(PivotGridField), "ZoneIndex");
        }

        #endregion
    }
}
