/*
 * Records and replays one user action on a control in the "AdvancedForm" recurrence panel:
 * checking a checkbox, clicking a radio button, setting text, or selecting a drop-down item by
 * index. Each constructor stores the action type, the element id used for display, and the value
 * its kind needs. It also maps ControlName to the matching HTML control wrapper. Description
 * switches on the stored action type, but Execute and ToCode switch on the bound element's tag and
 * input type, and they produce the same operations.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [Serializable]
    [DataContract(Name = "RecurrencePanelActions")]
    public class RecurrencePanelActions : RadControlAction
    {
        #region Members & Constructors

        /// <summary>
        /// Used only to choose the Description text; Execute and ToCode branch on the element
        /// itself.
        /// </summary>
        private RecurrencePanelActionType actionType;
        private bool checkedValue;
        private string textareaText;
        /// <summary>
        /// Appears only in Description; replay finds the control through ControlElement, not
        /// through this id.
        /// </summary>
        private string id;

        // dropdown indexes
        private int itemIndex;

        /// <summary>
        /// Checkbox action
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public RecurrencePanelActions(Element targetElement, RecurrencePanelActionType type,
            bool value, string id)
            : base("AdvancedForm", targetElement)
        {
            actionType = type;
            checkedValue = value;
            this.id = id;
            // Maps the control name to the checkbox wrapper for checkbox actions, and stores the
            // desired final checked state.
            TargetsCustomControlTypes.Add(ControlName, typeof(HtmlInputCheckBox));
        }

        /// <summary>
        /// ChangeValue action
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="type"></param>
        /// <param name="text"></param>
        public RecurrencePanelActions(Element targetElement, RecurrencePanelActionType type,
            string text, string id)
            : base("AdvancedForm", targetElement)
        {
            actionType = type;
            textareaText = text;
            this.id = id;
            // Text actions are mapped to HtmlInputText, which matches the Text branch of Execute.
            TargetsCustomControlTypes.Add(ControlName, typeof(HtmlInputText));
        }

        /// <summary>
        /// Drop-down action: stores the index that Execute passes to SelectByIndex and ToCode
        /// writes into the generated call, and maps the target to HtmlSelect.
        /// </summary>
        public RecurrencePanelActions(Element targetElement, RecurrencePanelActionType type,
            int index, string id)
            : base("AdvancedForm", targetElement)
        {
            actionType = type;
            itemIndex = index;
            this.id = id;
            TargetsCustomControlTypes.Add(ControlName, typeof(HtmlSelect));
        }

        /// <summary>
        /// Radiobutton action
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="type"></param>
        public RecurrencePanelActions(Element targetElement, RecurrencePanelActionType type, string id)
            : base("AdvancedForm", targetElement)
        {
            // Radio actions carry no value, because replay always just clicks the button.
            actionType = type;
            this.id = id;
            TargetsCustomControlTypes.Add(ControlName, typeof(HtmlInputRadioButton));
        }

        /// <summary>
        /// Serialization/Deserialization parameterless constructor
        /// </summary>
        public RecurrencePanelActions() { }

        /// <summary>
        /// Gets the recurrence action type.
        /// </summary>
        [ReadOnly(true)]
        [Description("Gets or sets the recurrence panel action type.")]
        [DataMember()]
        [Category("Behavior")]
        public RecurrencePanelActionType RecurrenceActionType
        {
            get { return actionType; }

            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Gets or Sets the value
        /// </summary>
        [Category("Behavior")]
        [DataMember()]
        [Description("Gets or sets the checked value to verify.")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        public bool Checked
        {
            // Used only for checkbox elements. Execute clicks only when the live state differs
            // from this value, while ToCode passes it to Check.
            get { return checkedValue; }
            set
            {
                checkedValue = value;
                OnPropertyChanged("Checked");
            }
        }

        /// <summary>
        /// Gets or sets the Text of the textarea.
        /// </summary>
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        [Description("Gets or sets the text of the textarea.")]
        [Category("Behavior")]
        [DataMember]
        public string Text
        {
            // Used only for text inputs, where Execute and ToCode set the value attribute to this
            // string.
            get { return textareaText; }

            set
            {
                textareaText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets recurrence panel element id.
        /// </summary>
        [Browsable(false)]
        public string Id { get { return id; } }

        #endregion

        #region Execution

        /// <summary>
        /// Returns text description for the ToCode method. This format the ToCode comments.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Examples with id "x": CheckBoxCheck with checkedValue false gives "UnCheck ->'x'
                // ", and DropDownSelect with index 2 gives "x Select item with index ->2 ". Any
                // unlisted type falls through to the fallback text.
                switch (RecurrenceActionType)
                {
                    case RecurrencePanelActionType.RadioButtonCheck:
                        return String.Format("Check ->'{0}' ", id);
                    case RecurrencePanelActionType.CheckBoxCheck:
                        return String.Format("{0} ->'{1}' ", (checkedValue) ? "Check" : "UnCheck", id);
                    case RecurrencePanelActionType.TextAreaSetText:
                        return String.Format("{0} SetValue ->'{1}' ", id, Text);
                    case RecurrencePanelActionType.DropDownSelect:
                        return String.Format("{0} Select item with index ->{1} ", id, itemIndex);
                }

                return "not inplemented operation";
            }
        }

        /// <summary>
        /// Executes the action using WebAii controls API.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            HtmlControl input = ControlElement.As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl>();

            // Dispatch follows the element actually bound, not actionType. Inputs other than
            // checkbox, radio or text, and elements that are neither input nor select, do nothing.
            if (ControlElement.ElementType == ElementType.Input)
            {
                switch (ControlElement.InputElementType)
                {
                    case InputElementType.CheckBox:
                        HtmlInputCheckBox checkBox = ControlElement.As<HtmlInputCheckBox>();
                        // Click toggles the box, so it is clicked only when its state at replay
                        // differs from checkedValue.
                        if (checkBox.Checked != checkedValue)
                            checkBox.Click();
                        break;
                    case InputElementType.Radio:
                        HtmlInputRadioButton radioButton = ControlElement.As<HtmlInputRadioButton>();
                        // A radio button has no off toggle here; clicking selects it, whatever its
                        // current state.
                        radioButton.Click();
                        break;
                    case InputElementType.Text:
                        HtmlInputText textInput = ControlElement.As<HtmlInputText>();
                        // Sets the value attribute directly, not by typing keys, so a null
                        // textareaText reaches SetValue unchanged.
                        textInput.SetValue("value", textareaText);
                        break;
                }
            }
            else if (ControlElement.ElementType == ElementType.Select)
            {
                HtmlSelect select = ControlElement.As<HtmlSelect>();
                // Selection is purely by position, so the option chosen depends on the list order
                // at replay.
                select.SelectByIndex(itemIndex);
            }
        }

        /// <summary>
        /// Writes the code representation of this action.
        /// </summary>
        public override void ToCode()
        {
            // The base output comes first. Then one method call is emitted for each case Execute
            // handles, and nothing for the others.
            base.ToCode();

            if (ControlElement.ElementType == ElementType.Input)
            {
                switch (ControlElement.InputElementType)
                {
                    case InputElementType.CheckBox:
                        // The generated code calls Check(checkedValue) instead of the conditional
                        // click that Execute performs.
                        InvokeMethod(ControlName, typeof(HtmlInputCheckBox), true, "Check", checkedValue);
                        break;
                    case InputElementType.Radio:
                        InvokeMethod(ControlName, typeof(HtmlInputRadioButton), true, "Click");
                        break;
                    case InputElementType.Text:
                        InvokeMethod(ControlName, typeof(HtmlInputText), true, "SetValue", "value", textareaText);
                        break;
                }
            }
            else if (ControlElement.ElementType == ElementType.Select)
            {
                InvokeMethod(ControlName, typeof(HtmlSelect), true, "SelectByIndex", itemIndex);
            }
        }

        #endregion
    }
}
