/*
 * Defines a test action that sets an HTML range input to a recorded whole number. The value comes
 * either from the element's current ValueAsNumber at record time or from an explicit argument. At
 * playback Execute writes it through SetValue("value", ...), and ToCode emits the same call after
 * a comment holding the step description.
 */
#region Imports
using System;
using System.CodeDom;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
#endregion
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Action descriptor whose only state is the value to apply; every lookup uses the "inputRange"
    /// target key.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    [SupportsImageCapture(true)]
    class InputRangeActionDescriptor : HtmlActionDescriptor
    {
        Int32 _expectedValue = 0;

        public InputRangeActionDescriptor() : base() { }

        /// <summary>
        /// Reads Targets["inputRange"], so it relies on the base constructor having registered the
        /// element under that key. The fractional part of ValueAsNumber is dropped by the int cast,
        /// so 42.7 is recorded as 42.
        /// </summary>
        public InputRangeActionDescriptor(ArtOfTest.WebAii.ObjectModel.Element target) : base(target)
        {
            var input = ((Element)Targets["inputRange"]).As<HtmlInputRange>();
            _expectedValue = (int)input.ValueAsNumber;
        }

        public InputRangeActionDescriptor(ArtOfTest.WebAii.ObjectModel.Element target, Int32 expectedValue) : base(target)
        {
            _expectedValue = expectedValue;
        }

        public override string PrimaryTargetKey
        {
            get
            {
                return "inputRange";
            }
        }


        [System.ComponentModel.Description("Recorded value of the HtmlInputRange.")]
        [System.Runtime.Serialization.DataMember(Name = "ExpectedValue")]
        [System.ComponentModel.Browsable(true)]
        public Int32 ExpectedValue
        {
            get { return _expectedValue; }
            set
            {
                _expectedValue = value;
                OnPropertyChanged(nameof(ExpectedValue));
            }
        }

        /// <summary>
        /// Always False and hidden from the property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SearchElementOrderType SearchByImageFirst => SearchElementOrderType.False;

        /// <summary>
        /// Treats the element as a general input control and passes the Int32 value itself to
        /// SetValue.
        /// </summary>
        public override void Execute(Browser browser)
        {
            var inputRange = ((Element)this.Targets["inputRange"]).As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputControl>();
            inputRange.SetValue("value", _expectedValue);
        }

        public override string FriendlyDescription
        {
            get { return string.Format("Set range input value on '{0}' to '{1}'", ElementDescriptors["inputRange"].FindExpressionInfo.FriendlyName, _expectedValue.ToString()); }
        }

        public override void ToCode()
        {
            //this codeDom is {Insert Element Name}.SetValue(value, {NewValue});
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // The generated call mirrors Execute, targeting the element reference typed by its
            // HTML control type.
            InvokeMethod("inputRange", ElementDescriptors["inputRange"].HtmlControlType, true, "SetValue", GetProjectLanguage(), "value", _expectedValue);
        }
    }
}
