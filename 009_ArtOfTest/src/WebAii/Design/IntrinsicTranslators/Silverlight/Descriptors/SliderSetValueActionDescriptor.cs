/*
 * Records and replays setting a Silverlight slider to a value. The one-argument constructor
 * captures the slider's current value. Execute sets that value back through SetValue using the
 * possibly data-bound Value, and ToCode emits a matching SetValue call. Through
 * InterceptTranslation, a new slider step on the same element is folded into the existing one
 * instead of being added, so a drag records as one final value.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using System.CodeDom;
using ArtOfTest.WebAii.Controls.Xaml;
using System.ComponentModel;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class SliderSetValueActionDescriptor : 
        ArtOfTest.WebAii.Design.Extensibility.XamlActionDescriptor, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
            {
        private double _value;

        public SliderSetValueActionDescriptor() { }

        /// <summary>
        /// Reads the value the slider holds at recording time and delegates to the two-argument
        /// constructor.
        /// </summary>
        public SliderSetValueActionDescriptor(FrameworkElement slider)
            : this(slider, slider.CastAs<ISlider>().Value){}

        public SliderSetValueActionDescriptor(FrameworkElement slider, double value)
            : base("target", slider)
        {
            _value = value;
        }

        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        [DataDriven]
        [Category("Behavior")]
        [Description("The value to set the slider to")]
        [DataMember(Name = "Value")]
        public double Value
        {
            get { return _value; }
            set { 
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public override void Execute(IApplication hostApp)
        {
            ISlider slider = ((IFrameworkElement)Targets["target"]).CastAs<ISlider>();
            if (slider != null)
            {
                // When the target is not a slider, the cast gives null and nothing is set.
                slider.SetValue(BindData<double>("Value"));
            }
        }

        public override void ToCode()
        {
            CodeMethodReferenceExpression setValueMethod =
                new CodeMethodReferenceExpression(CreateElementReference("target"),
                "SetValue");

            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            CodeExpression valueExpression = null;

             //determine value expression
            if (IsDataBound("Value"))
            {
                // A bound value emits the binding's data statement in the project language;
                // otherwise the stored double is emitted as a literal, e.g. 0.75.
                valueExpression = ((DataBound)BindDataCode("Value")).GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                valueExpression = new CodePrimitiveExpression(_value);
            }

            TestMethod.Statements.Add(new CodeMethodInvokeExpression(
                setValueMethod,
                valueExpression));
        }

        public override string FriendlyDescription
        {
            get {
                // Shows the stored _value even when Value is data-bound, since only Execute and
                // ToCode resolve the binding.
                return string.Format("Set value of {0} to {1}",
                    base.ElementDescriptors["target"].FindExpressionInfo.FriendlyName,
                    _value);
            }
        }

        #region IInterceptTranslation Members

        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;

            SliderSetValueActionDescriptor typedDesc =
                existingDescriptor as SliderSetValueActionDescriptor;

            // Example: an existing step sets the slider to 20 and a new step on the same element
            // sets it to 35. The existing step changes to 35, and stopTranslation is set so
            // translation of the new step ends there.
            if (typedDesc != null &&	
                AreSameIncludingElements(existingDescriptor, this))
            {
                typedDesc.Value = Value;
                stopTranslation = true;
            }
        }

        #endregion
    }
}
