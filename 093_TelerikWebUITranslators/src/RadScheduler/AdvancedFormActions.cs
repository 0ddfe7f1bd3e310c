using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Represents a RadScheduler AdvancedForm action descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AdvancedFormActions")]
    public class AdvancedFormActions : RadControlAction
    {
        /// <summary>
        /// Which of the form's actions this descriptor stands for; it also chooses the text that
        /// Description returns.
        /// </summary>
        AdvancedFormActionType type;
        bool isChecked;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedFormActions"/> class.
        /// </summary>
        /// <param name="targetElement">The target element.</param>
        /// <param name="actionType">Type of the action.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public AdvancedFormActions(Element targetElement, AdvancedFormActionType actionType, bool value)
            : base("AdvancedForm", targetElement)
        {
            type = actionType;
            isChecked = value;

            // Only anchors, spans and checkboxes get a custom control type registered. Any other
            // element, a text area included, adds no entry here.
            switch (targetElement.ElementType)
            {
                case ElementType.A:
                    // The same ControlName key is used in each branch, so only one entry is ever
                    // added for it by this constructor.
                    TargetsCustomControlTypes.Add(ControlName, typeof(HtmlAnchor));
                    break;
                case ElementType.Span:
                    TargetsCustomControlTypes.Add(ControlName, typeof(HtmlSpan));
                    break;
                case ElementType.Checkbox:
                    TargetsCustomControlTypes.Add(ControlName, typeof(HtmlInputCheckBox));
                    break;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedFormActions"/> class.
        /// </summary>
        public AdvancedFormActions()
            : base()
        { }

        /// <summary>
        /// Represents the action to perform.
        /// </summary>
        [Description("Gets or sets the advanced form first level action.")]
        [Category("Behavior")]
        [DataMember]
        public AdvancedFormActionType ActionType
        {
            get { return type; }
            set {
                type = value;
                OnPropertyChanged("ActionType");
            }
        }

        [DataMember]
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("Gets or sets the checked value to verify.")]
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("Checked");
            }
        }

        #region Overrides

        /// <summary>
        /// Executes the described action.
        /// </summary>
        /// <param name="browser">The current application browser.</param>
        public override void Execute(Browser browser)
        {
            // The result of this conversion is thrown away; each branch below converts the element
            // again to its own concrete type.
            ControlElement.As<HtmlControl>();
            // Anchors, spans and text areas are replayed as a plain click. A checkbox is clicked
            // only when its state differs from the recorded Checked value.
            if (ControlElement.ElementType == ElementType.A)
            {
                HtmlAnchor current = ControlElement.As<HtmlAnchor>();
                current.Click();
            }
            else if (ControlElement.ElementType == ElementType.Span)
            {
                HtmlSpan current = ControlElement.As<HtmlSpan>();
                current.Click();
            }
            else if (ControlElement.ElementType == ElementType.TextArea)
            {
                HtmlTextArea current = ControlElement.As<HtmlTextArea>();
                current.Click();
            }
            else if (ControlElement.ElementType == ElementType.Checkbox)
            {
                HtmlInputCheckBox current = ControlElement.As<HtmlInputCheckBox>();
                if (current.Checked != isChecked)
                    current.Click();
            }
        }

        /// <summary>
        /// Generates the same action as Execute, but with no branch for TextArea, so a text area
        /// target produces no Click call in the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            if (ControlElement.ElementType == ElementType.A)
            {
                InvokeMethod(ControlName, typeof(HtmlAnchor), true, "Click");
            }
            else if (ControlElement.ElementType == ElementType.Span)
            {
                InvokeMethod(ControlName, typeof(HtmlSpan), true, "Click");
            }
            else if (ControlElement.ElementType == ElementType.Checkbox)
            {
                InvokeMethod(ControlName, typeof(HtmlInputCheckBox), true, "Check", isChecked);
            }
        }

        protected override string Description
        {
            get
            {
                // Recurrence and AllDay use the recorded checked flag to choose between "Check"
                // and "UnCheck". For example, AllDayCheck with isChecked true gives "Check ->
                // AllDay".
                switch (type)
                {
                    case AdvancedFormActionType.SaveClick:
                        return string.Format("Click -> Save");
                    case AdvancedFormActionType.CancelClick:
                        return string.Format("Click -> Cancel");
                    case AdvancedFormActionType.RecurrenceCheck:
                        return string.Format("{0}-> {1}", isChecked ? "Check" : "UnCheck", "Recurrence");
                    case AdvancedFormActionType.AllDayCheck:
                        return string.Format("{0} -> {1}", isChecked ? "Check" : "UnCheck", "AllDay");
                    default:
                        return "Unknown operation";
                }
            }
        }

        #endregion
    }
}
