/*
 * Verifies a pivot field's unique name as a string comparison. ExtractData puts the live field's
 * UniqueName into the value store. Verify compares that value with the expected name from BindData
 * through the base's GenerateVerificationResult. Both constructors register the "RadPivotField"
 * control type, and unlike the sentence-based descriptors this class defines no sentence hooks.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "PivotGridFieldUniqueNameVerificationDescriptor")]
    [Serializable]
    public class PivotGridFieldUniqueNameVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region Private Variables
        /// <summary>
        /// Expected unique name; it is null after the parameterless constructor until UniqueName is
        /// set.
        /// </summary>
        private String name;
        #endregion

        #region Constructors
        public PivotGridFieldUniqueNameVerificationDescriptor(Element fieldElement, string name)
          : base("RadPivotField", fieldElement)
        {
            this.name = name;
            this.TargetsCustomControlTypes.Add("RadPivotField", typeof(PivotGridField));
        }

        /// <summary>
        /// Like the other constructor, this one passes the control name to the base and registers
        /// the custom control type.
        /// </summary>
        public PivotGridFieldUniqueNameVerificationDescriptor()
          : base("RadPivotField")
        {
            this.TargetsCustomControlTypes.Add("RadPivotField", typeof(PivotGridField));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The DataMember name "UniqueName" is both the name Verify passes to BindData and the
        /// store key ExtractData uses.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "UniqueName")]
        [DataDriven()]
        [Description("The field unique name.")]
        [SentenceParam("", IsExtractedValue = true)]
        public String UniqueName
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                this.OnPropertyChanged("UniqueName");
            }
        }
        #endregion

        #region Overrides
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "unique name";
                else
                    return string.Format("unique name '{0}' '{1}'.", this.CompareType, this.UniqueName);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadPivotField: unique name verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new PivotGridFieldUniqueNameQuickTask() });
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridField radPivotField = this.ControlElement.As<PivotGridField>();
            // Verify reads this exact key back, so the two strings must change together.
            dataStore.Add("UniqueName", radPivotField.UniqueName);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string extractedUniqueName = dataStore.GetValue<string>("UniqueName");
            // Neither the extracted nor the expected name is trimmed or null-checked before both
            // go to GenerateVerificationResult.
            string uniqueName = this.BindData<string>("UniqueName");

            return this.GenerateVerificationResult(extractedUniqueName, uniqueName);
        }

        public override void ToCode()
        {
            // Generates code against the same UniqueName property that ExtractData reads.
            ToCode(typeof(PivotGridField), "UniqueName");
        }

        #endregion
    }
}
