using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Gauge
{
    
    #region GaugeMinValueDescriptor

    /// <summary>
    /// Verification descriptor that verifies the minvalue of the Gauge.
    /// </summary>
    [Serializable, DataContract(Name = "GaugeMinValueDescriptor")]
    public class GaugeMinValueDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected minimum; 0 after the parameterless constructor until set.
        /// </summary>
        private int gaugeMinValue;

        /// <summary>
        /// Creates an instance of GaugeMinValueDescriptor.
        /// </summary>
        /// <param name="gauge">The Gauge Element to verify.</param>
        /// <param name="value">The Gauge value.</param>
        public GaugeMinValueDescriptor(Element gauge, int value)
            : base(gauge)
        {
            this.gaugeMinValue = value;
            // Maps ControlName to RadGauge, the type that ExtractData and ToCode use.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadGauge));
        }

        /// <summary>
        /// Create a new instance of <see cref="GaugeMinValueDescriptor"/>.
        /// </summary>
        public GaugeMinValueDescriptor()
        {
        }

        /// <summary>
        /// The Gauge min value.
        /// </summary>
        [Category("Behavior"),
        Description("The Gauge value."),
        SentenceParam("", IsExtractedValue = true),
        DataMember(Name = "GaugeMinValue")]
        public int GaugeMinValue
        {
            get { return gaugeMinValue; }
            set
            {
                this.gaugeMinValue = value;
                // The name must match the property, the DataMember, the store key and the ToCode
                // argument.
                this.OnPropertyChanged("GaugeMinValue");
            }
        }

        /// <summary>
        /// Returns the description of this verification descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {

                // Wait steps use a fixed text without the operator or the value.
                if (this.StepType == AutomationDescriptorType.Wait)
                {
                    return "RadGauge value .";
                }
                else
                {
                    // Both values are quoted; compare type X and minimum 0 give: RadGauge control
                    // min value  'X' '0'.
                    return string.Format("RadGauge control min value  '{0}' '{1}'.", this.CompareType, this.GaugeMinValue);
                }
            }
        }

        /// <summary>
        /// Returns the message to be shown if verification failed.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Names the operator only; neither value appears in the message.
                return string.Format("{0}: gauge min value by operator '{1}' verification failed!", "RadGauge", this.CompareType);
            }
        }

        /// <summary>
        /// Returns the bubbles that were created for this verification descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GaugeMinValueQuicktask() };
        }

        /// <summary>
        /// Extract data to be used for verification.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Whole-number minimum read live from the gauge.
            int minValue = this.ControlElement.As<RadGauge>().MinValue;

            // Add extracted values to datastore
            dataStore.Add("GaugeMinValue", minValue);
        }

        /// <summary>
        /// Do the verification of the value.
        /// </summary>
        /// <param name="dataStore">Current data store.</param>
        /// <returns>Verification results.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Expected minimum, resolved through BindData as an int.
            int currentValue = this.BindData<int>("GaugeMinValue");
            // Live minimum stored by ExtractData, compared first.
            int recordedValue = dataStore.GetValue<int>("GaugeMinValue");

            // method to compare values
            return GenerateVerificationResult(recordedValue, currentValue);
        }

        public override void ToCode()
        {
            // "MinValue" must be a RadGauge member for the generated code; "GaugeMinValue" is the
            // property with the expected value.
            base.ToCode(typeof(RadGauge), "MinValue", "GaugeMinValue");
        }
    }
    #endregion GaugeMinValueDescriptor
}
