/*
 * Defines verifications for a RadToolTip's behavior flags and delay values. Each one works in two
 * steps. ExtractData reads the live control value into the value store under a fixed key, and
 * Verify later compares that stored value with the expected one. The Sentence attributes bind the
 * sentence placeholders to the properties. OnParameterChanged fills the other parameters from the
 * live control whenever the chosen type changes.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Verifies whether a boolean tooltip behavior, either ShowCallout or MouseTrailing, is on or
    /// off.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipBehaviorVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    [Sentence("Tooltip behavior", "Verify tooltip {BehaviorType} {IsOrIsNot} on.")]
    public class ToolTipBehaviorVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        ToolTipBehaviorType type;

        public ToolTipBehaviorVerificationDescriptor()
        {
            // Even the parameterless constructor registers the control type, so deserialized
            // instances still resolve ControlElement as a RadToolTip.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadToolTip));
        }

        public ToolTipBehaviorVerificationDescriptor(Element toolTip, ToolTipBehaviorType type, bool expected)
            : base(toolTip)
        {
            this.type = type;
            // A true expected value maps to Is and false maps to IsNot, which is what Verify later
            // compares against.
            this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadToolTip));
        }

        [Category("Behavior")]
        [DataMember]
        [Description("The ToolTip behavior type.")]
        [SentenceParam("type?", IsExtractedValue = true)]
        [DataDriven]
        public ToolTipBehaviorType BehaviorType
        {
            get { return type; }
            set
            {
                this.type = value;
                this.OnPropertyChanged("BehaviorType");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show only the behavior name.
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return this.BehaviorType.ToString();
                }

                // e.g. "'ShowCallout' is not on." when IsOrIsNot is IsNot.
                return string.Format("'{0}' {1} on.",
                                    this.BehaviorType,
                                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' verification failed.", "RadToolTip", this.BehaviorType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadToolTip toolTip = base.ControlElement.As<RadToolTip>();
            // Any BehaviorType other than the two handled values stores false.
            bool value = false;
            switch (this.BehaviorType)
            {
                case ToolTipBehaviorType.ShowCallout:
                    value = toolTip.ShowCallout;
                    break;

                case ToolTipBehaviorType.MouseTrailing:
                    value = toolTip.MouseTrailing;
                    break;
            }

            // The "Behavior" key must match the key Verify reads.
            dataStore.Add("Behavior", value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Passes when the live flag equals the expectation. For example, MouseTrailing off
            // with IsNot gives false == false, so the check passes.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool rating = dataStore.GetValue<bool>("Behavior");

            return new VerificationResult(rating == expected, this.FailureMessage);
        }


        public override IQuickTask[] GetQuickTasks()
        {
            // Offers the ShowCallout quick task whatever BehaviorType is set.
            return new IQuickTask[] { new ToolTipShowCalloutQuickTask() };
        }

        public override void ToCode()
        {
            // The behavior name is passed as the property to generate code for.
            this.ToCode(typeof(RadToolTip), this.BehaviorType.ToString());
        }

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Acts only with a live descriptor and only when BehaviorType changes. It sets
            // IsOrIsNot to the control's current value, so a fresh sentence matches the page.
            if (context.HasLiveDescriptor && param.Property.Name == "BehaviorType")
            {
                RadToolTip toolTip = base.ControlElement.As<RadToolTip>();
                switch ((ToolTipBehaviorType)param.Value)
                {
                    case ToolTipBehaviorType.MouseTrailing:
                        context.Params["IsOrIsNot"].Value = toolTip.MouseTrailing ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;

                    case ToolTipBehaviorType.ShowCallout:
                        context.Params["IsOrIsNot"].Value = toolTip.ShowCallout ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                }
            }
        }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Verifies a tooltip delay value, either show, hide or auto-close, against an expected number
    /// by means of CompareType.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipDelayValuesVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    [Sentence("Tooltip delay values", "Verify tooltip {DelayType} {CompareType} {DelayValue}.")]
    public class ToolTipDelayValuesVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        ToolTipDelayType type;
        /// <summary>
        /// The expected delay, shown in the description as milliseconds.
        /// </summary>
        int delay;

        public ToolTipDelayValuesVerificationDescriptor()
        {
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadToolTip));
        }

        public ToolTipDelayValuesVerificationDescriptor(Element toolTip, ToolTipDelayType type, int delay)
            : base(toolTip)
        {
            this.type = type;
            this.delay = delay;

            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadToolTip));
        }

        [DataMember]
        [Description("The ToolTip delay value.")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        public int DelayValue
        {
            get { return this.delay; }
            set
            {
                this.delay = value;
                this.OnPropertyChanged("DelayValue");
            }
        }

        [DataMember]
        [Description("The ToolTip delay type.")]
        [SentenceParam("type?", IsExtractedValue = true)]
        [DataDriven]
        [Category("Behavior")]
        public ToolTipDelayType DelayType
        {
            get { return this.type; }
            set
            {
                this.type = value;
                this.OnPropertyChanged("DelayType");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show only the delay type name.
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return this.DelayType.ToString();
                }

                // e.g. "'ShowDelay' '<compare>' '300' millis.", with the CompareType name shown in
                // the middle position.
                return string.Format("'{0}' '{1}' '{2}' millis.",
                                     this.DelayType,
                                     this.CompareType,
                                     this.DelayValue);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' '{2}' verification failed.",
                                     "RadToolTip",
                                     this.DelayType.ToString(),
                                     this.CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadToolTip toolTip = base.ControlElement.As<RadToolTip>();
            // A DelayType outside the three handled values stores 0.
            int current = 0;

            switch (this.DelayType)
            {
                case ToolTipDelayType.ShowDelay:
                    current = toolTip.ShowDelay;
                    break;

                case ToolTipDelayType.HideDelay:
                    current = toolTip.HideDelay;
                    break;

                case ToolTipDelayType.AutoCloseDelay:
                    current = toolTip.AutoCloseDelay;
                    break;
            }

            // The "Delay" key must match the key Verify reads.
            dataStore.Add("Delay", current);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int expected = this.delay;
            int value = dataStore.GetValue<int>("Delay");

            // The extracted value is passed first and the expected delay second, and the two are
            // compared by means of CompareType.
            return new VerificationResult(CompareUtils.NumberCompare(value, expected, this.CompareType),
                                          this.FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // No quick tasks are offered for delay checks.
            return new IQuickTask[0];
        }

        public override void ToCode()
        {
            // Passes the delay type name as the property and "DelayValue" as the parameter that
            // holds the expected number.
            this.ToCode(typeof(RadToolTip), this.DelayType.ToString(), "DelayValue");
        }


        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "DelayType")
            {
                RadToolTip toolTip = base.ControlElement.As<RadToolTip>();
                // Copies the current CompareType into the sentence, then loads the live delay for
                // the chosen type into DelayValue.
                context.Params["CompareType"].Value = this.CompareType;

                switch ((ToolTipDelayType)param.Value)
                {
                    case ToolTipDelayType.AutoCloseDelay:
                        context.Params["DelayValue"].Value = toolTip.AutoCloseDelay;
                        break;

                    case ToolTipDelayType.HideDelay:
                        context.Params["DelayValue"].Value = toolTip.HideDelay;
                        break;

                    case ToolTipDelayType.ShowDelay:
                        context.Params["DelayValue"].Value = toolTip.ShowDelay;
                        break;
                }
            }
        }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
        }

        #endregion
    }
}
