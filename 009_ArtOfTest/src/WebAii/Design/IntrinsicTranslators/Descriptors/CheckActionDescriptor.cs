/*
 * Describes a recorded step that sets a checkbox or radio button to a checked or unchecked state.
 * Execute acts on the live page, and ToCode emits an equivalent Check call. Both kinds of input
 * are stored under the key "checkBox", and both paths take the state through the CheckedState
 * binding rather than the field directly.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [SupportsImageCapture(true)]
    class CheckActionDescriptor : HtmlActionDescriptor
    {
        /// <summary>
        /// The two invoke-event flags are serialized and have setters, but Browsable(false) hides
        /// them from the property grid.
        /// </summary>
        private bool _checkedState, _invokeOnClickEvent, _invokeOnChangeEvent;

        public CheckActionDescriptor() { }

        public CheckActionDescriptor(Element target, bool checkedState)
            : base("checkBox", target)
        {
            _checkedState = checkedState;
        }

        #region HtmlActionDescriptor Members

        /// <summary>
        /// Chooses the control wrapper from the input type. Checkbox and radio both get Check with
        /// the bound state, while any other input type throws ArgumentException naming that type.
        /// The state is read through BindData at run time, not from the field.
        /// </summary>
        public override void Execute(Browser browser)
        {
            var element = (Element)Targets["checkBox"];

            switch (element.InputElementType)
            {
                case InputElementType.CheckBox:
                    element.As<HtmlInputCheckBox>()
                        .Check(BindData<bool>("CheckedState"));
                    break;
                case InputElementType.Radio:
                    element.As<HtmlInputRadioButton>()
                        .Check(BindData<bool>("CheckedState"));
                    break;
                default:
                    throw new ArgumentException(string.Format("Invalid input element type '{0}'!", element.InputElementType.ToString()));
            }
        }

        #endregion HtmlActionDescriptor Members

        #region ToCode
        /// <summary>
        /// Emits the description as a comment, then a Check call on the target with the state's
        /// binding code as its argument.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new System.CodeDom.CodeCommentStatement(CustomOrFriendlyDescription));
            InvokeMethod("checkBox", ElementDescriptors["checkBox"].HtmlControlType, true, "Check", GetProjectLanguage(),
                new object[] { BindDataCode("CheckedState")});
        }
        #endregion ToCode

        #region AutomationDescriptor Members

        public override string PrimaryTargetKey
        {
            get { return "checkBox"; }
        }

        #endregion AutomationDescriptor Members

        [Category("Behavior")]
        [Description("The checked state to set the target to.")]
        [DataMember(Name = "CheckedState")]
        [DataDriven()]
        public bool CheckedState
        {
            get { return _checkedState; }
            // Change notification fires only when the value actually differs; the two event-flag
            // setters below follow the same rule.
            set
            {
                if (_checkedState != value)
                {
                    _checkedState = value;
                    OnPropertyChanged("CheckedState");
                }
            }
        }

        [PrimaryProperty()]
        [Category("Behavior")]
        [Description("Whether to invoke the OnClick javascript event.")]
        [DataMember(Name = "InvokeOnClick")]
        [System.ComponentModel.Browsable(false)]
        public bool InvokeOnClick
        {
            get { return _invokeOnClickEvent; }
            set
            {
                if (_invokeOnClickEvent != value)
                {
                    _invokeOnClickEvent = value;
                    OnPropertyChanged("InvokeOnClick");
                }
            }
        }

        [PrimaryProperty()]
        [Category("Behavior")]
        [Description("Whether to invoke the OnChange javascript event.")]
        [DataMember(Name = "InvokeOnChange")]
        [System.ComponentModel.Browsable(false)]
        public bool InvokeOnChange
        {
            get { return _invokeOnChangeEvent; }
            set
            {
                if (_invokeOnChangeEvent != value)
                {
                    _invokeOnChangeEvent = value;
                    OnPropertyChanged("InvokeOnChange");
                }
            }
        }

        /// <summary>
        /// The boolean prints in .NET form, so a checked box named Agree reads "Check 'Agree' to be
        /// 'True'".
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                return string.Format(
                    "Check '{0}' to be '{1}'",
                    ElementDescriptors["checkBox"].FindExpressionInfo.FriendlyName,
                    _checkedState
                );
            }
        }
    }
}
