/*
 * Six designer steps check one property of a live RadGauge: max value, value, width, height, gauge
 * type or skin. Each step runs the same cycle. A quick task or the element constructor seeds the
 * expected value. ExtractData writes the control's current property into the value store under a
 * fixed key. Verify reads that key back and passes it, together with the bound expected value, to
 * the base-class comparison. The four numeric steps compare with the base number operator, the
 * type step uses is / is not, and the skin step uses a string operator. The type and skin steps
 * also pre-fill their sentence editor from the live control.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Gauge
{
    /// <summary>
    /// The contract name and the DataMember name below fix the serialized shape, so changing either
    /// stops previously saved steps from mapping back onto this class.
    /// </summary>
    [Serializable, DataContract(Name = "GaugeMaxValueDescriptor")]
    public class GaugeMaxValueDescriptor : NumberComparerVerificationDescriptor
    {        
        /// <summary>
        /// Holds the expected maximum. GaugeMaxValueQuicktask seeds it through the constructor, and
        /// the property setter can replace it later.
        /// </summary>
        private int gaugeMaxValue;

        /// <summary>
        /// Registers RadGauge as the custom control type for ControlName. GaugeMaxValueQuicktask
        /// calls this with the gauge's MaxValue, so a new step expects what the gauge showed when
        /// the task ran.
        /// </summary>
        public GaugeMaxValueDescriptor(Element gauge, int value)
            : base(gauge)
        {
            gaugeMaxValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        /// <summary>
        /// Leaves the expected value at 0 and, unlike the element constructor, adds no custom
        /// control type.
        /// </summary>
        public GaugeMaxValueDescriptor()
        {
        }

        [Category("Behavior")]
        [Description("The Gauge value.")]
        [DataMember(Name = "GaugeMaxValue")]
        [SentenceParam("", IsExtractedValue = true)]
        public int GaugeMaxValue
        {
            get
            {
                return gaugeMaxValue;
            }
            set
            {
                gaugeMaxValue = value;
                // The literal passed here must match the property name; renaming the property
                // without it leaves listeners watching a stale name.
                OnPropertyChanged("GaugeMaxValue");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show a fixed label without the operator or number. That label
                // says "value" even though this step checks the max value.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadGauge value .";
                else
                    return string.Format("RadGauge control max value  '{0}' '{1}'.", CompareType, GaugeMaxValue);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Names the operator only; neither the expected number nor the extracted number
                // appears in the message.
                return string.Format("{0}: gauge max value by operator '{1}' verification failed!", "RadGauge", CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GaugeMaxValueQuicktask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key written here must equal the one Verify reads. The value is the gauge's
            // MaxValue at extraction time, not at verification time.
            dataStore.Add("GaugeMaxValue", ControlElement.As<RadGauge>().MaxValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData is given the property name, which must stay in step with the property and
            // its DataMember name.
            int value = BindData<int>("GaugeMaxValue");
            int expected = dataStore.GetValue<int>("GaugeMaxValue");

            // The extracted store value goes first and the bound value second. Every descriptor in
            // this file keeps that position order.
            return GenerateVerificationResult(expected, value);
        }

        public override void ToCode()
        {
            // Links the RadGauge MaxValue property to this step's GaugeMaxValue parameter for code
            // generation.
            ToCode(typeof(RadGauge), "MaxValue", "GaugeMaxValue");
        }
    }

    [Serializable, DataContract(Name = "GaugeValueDescriptor")]
    public class GaugeValueDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected gauge value, seeded by GaugeValueQuicktask with the gauge's Value at
        /// the moment the task ran.
        /// </summary>
        private int gaugeValue;

        public GaugeValueDescriptor(Element gauge, int value)
            : base(gauge)
        {
            gaugeValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        /// <summary>
        /// Leaves the expected value at 0 and registers no control type.
        /// </summary>
        public GaugeValueDescriptor()
        {
        }

        [Category("Behavior")]
        [Description("The Gauge value.")]
        [DataMember(Name = "GaugeValue")]
        [SentenceParam("", IsExtractedValue = true)]
        public int GaugeValue
        {
            get
            {
                return gaugeValue;
            }
            set
            {
                gaugeValue = value;
                OnPropertyChanged("GaugeValue");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadGauge value .";
                else
                    return string.Format("RadGauge control value  '{0}' '{1}'.", CompareType, GaugeValue);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: gauge value by operator '{1}' verification failed!", "RadGauge", CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GaugeValueQuicktask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stored under the same key that Verify reads two methods below.
            dataStore.Add("GaugeValue", ControlElement.As<RadGauge>().Value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int value = BindData<int>("GaugeValue");
            int expected = dataStore.GetValue<int>("GaugeValue");

            // For example, if the store holds 40 and the bound value is 50, the base operator
            // decides the result. An equality operator would fail on these numbers.
            return GenerateVerificationResult(expected, value);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadGauge), "Value", "GaugeValue");
        }
    }

    [Serializable, DataContract(Name = "GaugeWidthDescriptor")]
    public class GaugeWidthDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected width as a bare int; the pixel unit appears only in the quick task's
        /// message.
        /// </summary>
        private int widthValue;

        public GaugeWidthDescriptor(Element gauge, int width)
            : base(gauge)
        {
            widthValue = width;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        public GaugeWidthDescriptor()
        {
        }

        [Category("Behavior")]
        [Description("The Gauge width.")]
        [DataMember(Name = "GaugeWidth")]
        [SentenceParam("", IsExtractedValue = true)]
        public int GaugeWidth
        {
            get
            {
                return widthValue;
            }
            set
            {
                widthValue = value;
                // The string must match the property name GaugeWidth.
                OnPropertyChanged("GaugeWidth");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadGauge width .";
                else
                    return string.Format("RadGauge control width  '{0}' '{1}'.", CompareType, GaugeWidth);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: gauge width by operator '{1}' verification failed!", "RadGauge", CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GaugeWidthQuicktask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads Width from the live control at extraction time.
            dataStore.Add("GaugeWidth", ControlElement.As<RadGauge>().Width);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int value = BindData<int>("GaugeWidth");
            int expected = dataStore.GetValue<int>("GaugeWidth");

            return GenerateVerificationResult(expected, value);
        }

        public override void ToCode()
        {
            // Links the RadGauge Width property to the GaugeWidth parameter.
            ToCode(typeof(RadGauge), "Width", "GaugeWidth");
        }
    }

    [Serializable, DataContract(Name = "GaugeHeightDescriptor")]
    public class GaugeHeightDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected height as a bare int, seeded from the gauge's Height by
        /// GaugeHeightQuicktask.
        /// </summary>
        private int heightValue;

        public GaugeHeightDescriptor(Element gauge, int height)
            : base(gauge)
        {
            heightValue = height;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        public GaugeHeightDescriptor()
        {
        }

        [Category("Behavior")]
        [Description("The Gauge height.")]
        [DataMember(Name = "GaugeHeight")]
        [SentenceParam("", IsExtractedValue = true)]
        public int GaugeHeight
        {
            get
            {
                return heightValue;
            }
            set
            {
                heightValue = value;
                OnPropertyChanged("GaugeHeight");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadGauge height .";
                else
                    return string.Format("RadGauge control height  '{0}' '{1}'.", CompareType, GaugeHeight);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: gauge height by operator '{1}' verification failed!", "RadGauge", CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GaugeHeightQuicktask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads Height from the live control. The key must match the one read in Verify.
            dataStore.Add("GaugeHeight", ControlElement.As<RadGauge>().Height);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int value = BindData<int>("GaugeHeight");
            int expected = dataStore.GetValue<int>("GaugeHeight");

            return GenerateVerificationResult(expected, value);
        }

        public override void ToCode()
        {
            // Links the RadGauge Height property to the GaugeHeight parameter.
            ToCode(typeof(RadGauge), "Height", "GaugeHeight");
        }        
    }

    [Serializable]
    [DataContract(Name = "GaugeTypeIsOrIsNotVerificationDescriptor")]
    [Sentence("Gauge type", "Gauge type {IsOrIsNot} {GaugeType}")]
    public class GaugeTypeIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private GaugeType gaugeType;

        public GaugeTypeIsOrIsNotVerificationDescriptor(Element gauge, GaugeType value)
            : base(gauge)
        {
            gaugeType = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        /// <summary>
        /// Registers RadGauge even without an element, so a deserialized or blank instance carries
        /// the same control mapping as the element constructor.
        /// </summary>
        public GaugeTypeIsOrIsNotVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        /// <summary>
        /// DataDriven lets the expected type come from a data source rather than only from the
        /// saved value.
        /// </summary>
        [Category("Behavior")]
        [Description("The Gauge type to verify.")]
        [DataMember(Name = "GaugeType")]
        [DataDriven]
        [SentenceParam("GaugeType?", IsExtractedValue = true)]
        public GaugeType GaugeType
        {
            get
            {
                return gaugeType;
            }
            set
            {
                gaugeType = value;
                OnPropertyChanged("GaugeType");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadGauge type";
                else
                    return string.Format("RadGauge type {0} '{1}'", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", GaugeType.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Prints the IsOrIsNot enum member name rather than the "is" or "is not" text used
                // in the description.
                return string.Format("{0}: type by operator '{1}' verification failed!", "RadGauge", IsOrIsNot);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GaugeTypeQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadGauge gauge = ControlElement.As<RadGauge>();
            
            // Stores the enum value itself; Verify reads it back as GaugeType.
            dataStore.Add("GaugeType", gauge.GaugeType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            GaugeType actual = dataStore.GetValue<GaugeType>("GaugeType");
            GaugeType expected = BindData<GaugeType>("GaugeType");

            // Both values are turned into their enum names, so the string overload of
            // GenerateVerificationResult compares the names, and the is / is not operator then
            // applies.
            return GenerateVerificationResult(actual.ToString(), expected.ToString());
        }

        public override void ToCode()
        {
            // Passes the enum type and the expected member name as text, because this step's
            // parameter is an enum rather than a plain number or string.
            ToCode(typeof(RadGauge), "GaugeType", typeof(GaugeType), GaugeType.ToString());
        }

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Both this member and OnParameterChanged do nothing; only OnSentenceLoad acts.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Fills the parameter only when a live control exists and the user has not set a
            // value. For example, an unset parameter on a gauge whose type is X becomes X, while a
            // user's choice is never overwritten.
            if (context.HasLiveDescriptor && !context.Params["GaugeType"].IsSet)
            {
                context.Params["GaugeType"].Value = ControlElement.As<RadGauge>().GaugeType;
            }
        }
        #endregion
    }

    [Serializable]
    [DataContract(Name = "GaugeSkinVerificationDescriptor")]
    [Sentence("Gauge skin", "Gauge skin {CompareType} {GaugeSkin}")]
    public class GaugeSkinVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// May be null or empty when the gauge has no skin; that value flows unchanged into the
        /// store and the comparison.
        /// </summary>
        private string gaugeSkin;

        public GaugeSkinVerificationDescriptor(Element gauge, string value)
            : base(gauge)
        {
            gaugeSkin = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        public GaugeSkinVerificationDescriptor()
        {
            // Registers RadGauge here too, matching the element constructor.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGauge));
        }

        [Category("Behavior")]
        [SentenceParam("GaugeSkin?", IsExtractedValue = true)]
        [DataMember(Name = "GaugeSkin")]
        [Description("The Gauge skin to verify.")]
        [DataDriven]
        public string GaugeSkin
        {
            get
            {
                return gaugeSkin;
            }
            set
            {
                gaugeSkin = value;
                OnPropertyChanged("GaugeSkin");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadGauge skin";
                else
                    return string.Format("RadGauge skin {0} '{1}'.", '\'' + CompareType.ToString() + '\'', GaugeSkin);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: skin by operator '{1}' verification failed!", "RadGauge", CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GaugeSkinQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string skin = ControlElement.As<RadGauge>().Skin;

            // An absent skin is stored as whatever Skin returns, null or empty, and is compared as
            // such.
            dataStore.Add("GaugeSkin", skin);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string value = BindData<string>("GaugeSkin");
            string expected = dataStore.GetValue<string>("GaugeSkin");

            // Extracted skin first, bound skin second; the string operator from CompareType
            // decides the match.
            return GenerateVerificationResult(expected, value);
        }

        public override void ToCode()
        {
            // Links the RadGauge Skin property to the GaugeSkin parameter.
            ToCode(typeof(RadGauge), "Skin", "GaugeSkin");
        }

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Applies only when a live control exists and GaugeSkin is unset. It copies the step's
            // current operator into the sentence as well, so both placeholders appear filled when
            // the sentence opens.
            if (context.HasLiveDescriptor && !context.Params["GaugeSkin"].IsSet)
            {
                context.Params["CompareType"].Value = CompareType;
                context.Params["GaugeSkin"].Value = ControlElement.As<RadGauge>().Skin;
            }
        }
        #endregion        
    }
}
