/*
 * Verifies a RadWindow's Top or Left offset against a number using a selectable comparison.
 * ExtractData reads the chosen offset from the live window into the value store. Verify reads it
 * back into the actualValue field and compares it with OffsetValue through
 * CompareUtils.NumberCompare. FailureMessage uses that field, so it shows the real value only
 * after Verify has run. OnParameterChanged pre-fills the expected value when the offset type is
 * picked in a live sentence.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    [Serializable]
    [DataContract(Name = "WindowOffsetVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadWindow")]
    [Sentence("Window offset values", "Verify window {OffsetType} {CompareType} {OffsetValue}.")]
    public class WindowOffsetVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private WindowOffsetType type;
        /// <summary>
        /// Written only by Verify and kept so FailureMessage can report it; it is 0 until Verify
        /// runs.
        /// </summary>
        private int actualValue;
        /// <summary>
        /// Expected value; Verify reads this field directly, not through BindData.
        /// </summary>
        private int offset;

        /// <summary>
        /// This parameterless constructor also registers RadWindow as the target type, unlike the
        /// string-compare descriptors' parameterless constructors.
        /// </summary>
        public WindowOffsetVerificationDescriptor()
        {
            // Add our control type information and let our base handle the rest
            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        public WindowOffsetVerificationDescriptor(Element window, WindowOffsetType type, int offset) :
            base(window)
        {
            this.type = type;
            this.offset = offset;
            // Add our control type information and let our base handle the rest
            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        [Category("Behavior")]
        [SentenceParam("type?", IsExtractedValue = true)]
        [DataMember]
        [DataDriven]
        [Description("The offset type.")]
        public WindowOffsetType OffsetType
        {
            get { return this.type; }
            set
            {
                this.type = value;
                this.OnPropertyChanged("OffsetType");
            }
        }

        [DataMember]
        [SentenceParam("value?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [Description("The offset value of the Window.")]
        public int OffsetValue
        {
            get { return this.offset; }
            set
            {
                this.offset = value;
                this.OnPropertyChanged("OffsetValue");
            }
        }

        /// <summary>
        /// Example: Top with actual 120 and expected 100 reads "RadWindow: 'Top' '&lt;compare
        /// type&gt;' verification failed; Actual value is '120', expected value '100'."
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' '{2}' verification failed; Actual value is '{3}', expected value '{4}'.",
                    "RadWindow", this.OffsetType, this.CompareType, this.actualValue, this.OffsetValue);
            }
        }

        protected override string Description
        {
            get
            {
                // In an extraction step the description is just the offset name, "Top" or "Left".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return this.OffsetType.ToString();
                }
                return string.Format(
                    "'{0}' '{1}' '{2}'.",
                    this.OffsetType, this.CompareType, this.OffsetValue);
            }
        }

        /// <summary>
        /// Stores the offset itself under the key "OffsetType", which is the key Verify reads; an
        /// OffsetType other than Top or Left stores 0.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadWindow radWindowControl = this.ControlElement.As<RadWindow>();
            int inputValue = 0;
            switch (this.OffsetType)
            {
                case WindowOffsetType.Top:
                    inputValue = radWindowControl.Top;
                    break;
                case WindowOffsetType.Left:
                    inputValue = radWindowControl.Left;
                    break;
            }
            dataStore.Add("OffsetType", inputValue);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            int expected = offset;
            // Setting the field here is what lets FailureMessage include the actual value, so
            // Verify must run before that message is read.
            actualValue = dataStore.GetValue<int>("OffsetType");
            return new VerificationResult(ArtOfTest.Common.CompareUtils.NumberCompare(
                this.actualValue, expected, this.CompareType), this.FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new TopQuickTask(),
                new LeftQuickTask()
            };
        }

        /// <summary>
        /// The generated code reads the RadWindow property named after the offset type, Top or
        /// Left, the same ones ExtractData reads, and compares it with OffsetValue.
        /// </summary>
        public override void ToCode()
        {
            this.ToCode(typeof(RadWindow), this.OffsetType.ToString(), "OffsetValue");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Reacts only when OffsetType changes in a live sentence: it copies the current
            // CompareType and sets OffsetValue to the window's current Left or Top, so the
            // expected value starts at what the page shows.
            if (context.HasLiveDescriptor && param.Property.Name =="OffsetType")
            {
                RadWindow rWin = this.ControlElement.As<RadWindow>();
                context.Params["CompareType"].Value = this.CompareType;
                switch((WindowOffsetType)param.Value)
                {
                    case WindowOffsetType.Left:
                        context.Params["OffsetValue"].Value = rWin.Left;
                        break;
                    case WindowOffsetType.Top:
                        context.Params["OffsetValue"].Value = rWin.Top;
                        break;
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            
        }
    }
}
