/*
 * Wraps the Kendo input widgets behind one control: numeric, dropdown list, combo box,
 * autocomplete, date, time, date input, masked and plain text boxes. AssignElement detects the
 * widget kind from the CSS classes, finds the descendant that carries data-role and asks the page
 * for the matching jQuery data key. ClientSideLocator combines these into the expression that the
 * value, text, popup and toggle members use to talk to the widget. Getters for features a kind
 * lacks answer "n/a". TypeText instead drives the real desktop keyboard and chooses how to focus
 * the input by components version.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using System.Windows.Forms;
using ArtOfTest.Common;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    /// <summary>
    /// This class encapsulates the logic for defining and manipulating
    /// Numeric Text Boxes
    /// </summary>
    /// 
    public class KendoInput : KendoUIContainerControlBase
    {
        /// <summary>
        /// Descendant element that carries the data-role attribute; its tag name and tag index
        /// locate the widget on the client.
        /// </summary>
        private Element hiddenElement;
        /// <summary>
        /// Looked up only for components versions below R12022 and otherwise left null, which is
        /// why TypeText uses it through null-conditional calls.
        /// </summary>
        HtmlInputControl innerInput;
        private KendoInputControlType inputType;
        private HtmlSpan calendarIcon;
        private HtmlSpan dateTimeIcon;

        /// <summary>
        /// Script template that walks the jQuery data keys of the {0} element at index {1} and
        /// returns the first key whose lowercase form equals {2}, or null; the doubled braces come
        /// out of string.Format as single braces.
        /// </summary>
        private static string dateParamScriptFormat = "(function() {{ " +
           "for (var prop in $('{0}:eq({1})').data()) {{" +
           "if (prop.toLowerCase() == '{2}') return prop;" +
           "}} " +
           "return null;" +
           "}})();";

        /// <summary>
        /// Data key returned by that script and used in ClientSideLocator; it is set only by
        /// AssignElement.
        /// </summary>
        private string dataParam;
        /*****************************************
         * Constructor
         ****************************************/
        public KendoInput()
            : base()
        {

        }

        public KendoInput(Element element)
            : base(element)
        {

        }

        public override string ClientSideLocator
        {
            // Needs AssignElement to have set hiddenElement and dataParam first; for a div at tag
            // index 3 with key kendoNumericTextBox this gives
            // $('div:eq(3)').data('kendoNumericTextBox').
            get { return string.Format("$('{0}:eq({1})').data('{2}')", hiddenElement.TagName, hiddenElement.TagNameIndex, dataParam); }
        }

        public string ClientId
        {
            get { return hiddenElement.IdAttributeValue; }
        }
        public string CalendarOpened
        {
            get
            {
                // Only date and date-time pickers have a date view, so every other kind answers
                // "n/a" without calling the widget.
                if ((this.InputType == KendoInputControlType.DatePicker) || (this.InputType == KendoInputControlType.DateTimePicker))
                {
                    return CallMethod<string>("dateView.popup.visible()");
                }
                else
                {
                    return "n/a";
                }
            }
        }

        public string ComboOpened
        {
            get
            {
                // The popup check applies only to combo boxes and dropdown lists.
                if ((this.InputType == KendoInputControlType.ComboBox) || (this.InputType == KendoInputControlType.DropDownList))
                {
                    return this.CallMethod<string>("popup.visible()");
                }
                else
                {
                    return "n/a";
                }
            }
        }

        public string TimePickerOpened
        {
            get
            {
                if ((this.InputType == KendoInputControlType.TimePicker) || (this.InputType == KendoInputControlType.DateTimePicker))
                {
                    return this.CallMethod<string>("timeView.popup.visible()");
                }
                else
                {
                    return "n/a";
                }
            }
        }

        public KendoInputControlType InputType
        {
            get { return inputType; }
            internal set { inputType = value; }
        }

        public string InputValue
        {
            get
            {
                try
                {
                    // Passes an empty default, and any exception from the call is also turned into
                    // an empty string.
                    return CallMethod<string>("value().toString()", string.Empty);
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                // The value is escaped and quoted so it reaches the widget as a JavaScript string
                // literal: O'Brien becomes value('O\'Brien');. A null value escapes to null,
                // formats as '' and so clears the widget.
                SetObjectToInputValue(string.Format("'{0}'", EscapeScriptString(value)));
            }
        }

        /// <summary>
        /// Takes raw JavaScript, so callers can pass non-string values: 5 gives value(5);. Only
        /// autocomplete gets a follow-up call.
        /// </summary>
        public void SetObjectToInputValue(string objectGenratorScript)
        {
            this.CallMethod<string>(string.Format("value({0});", objectGenratorScript));

            if (InputType == KendoInputControlType.AutoComplete)
            {
                // In case of autocomplete, the value is preset, but it also loads a datasource, which is triggered with event.
                this.CallMethod<string>("search()");
            }
        }

        public string InputText
        {
            get
            {
                // Reading is limited to the list kinds, but the setter does no such check and
                // passes the escaped text to text() for any kind.
                if ((this.InputType == KendoInputControlType.DropDownList) || (this.InputType == KendoInputControlType.ComboBox))
                {
                    return this.CallMethod<string>("text().toString()", string.Empty);
                }
                else
                {
                    return "n/a";
                }
            }

            set
            {
                this.CallMethod<string>(string.Format("text('{0}');", EscapeScriptString(value)));
            }
        }


        public string DateString
        {
            get
            {
                if (InputType == KendoInputControlType.DateInput)
                {
                    // Reads jQuery val() of the widget element rather than the widget's value().
                    return GetValue<string>("element.val()");
                }
                else
                {
                    return "n/a";
                }
            }
        }

        public string Format
        {
            get
            {
                try
                {
                    // Passes an empty default and turns any exception into an empty string.
                    return GetValue<string>("options.format", string.Empty);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /*****************************************
         * AssignElement
         ****************************************/
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Nothing below runs for an element that fails validation, so the fields stay unset
            // and ClientSideLocator cannot be built.
            if (this.ValidateControl() == true)
            {

                // Runs first because the calendar lookup just below branches on InputType.
                InitializeInputType();

                // Matches the first descendant that has a data-role attribute, whatever its value.
                hiddenElement = Find.ByExpression("data-role=+");

                if ((InputType == KendoInputControlType.DatePicker) || (InputType == KendoInputControlType.DateTimePicker))
                {
                    calendarIcon = Find.ByAttributes<HtmlSpan>(string.Format("class=~{0}", KendoInputConstants.CssCalendarIcon));
                }

                // Example: data-role numerictextbox gives roleParam kendonumerictextbox, and the
                // script returns the stored key that matches it when both are lowercased.
                string dataRole = hiddenElement.GetAttribute("data-role").Value;
                string roleParam = "kendo" + dataRole;
                string getRoleScript = string.Format(dateParamScriptFormat, hiddenElement.TagName, hiddenElement.TagNameIndex, roleParam);

                // Run once here; every later client call reuses the stored key through
                // ClientSideLocator.
                dataParam = OwnerBrowser.Actions.InvokeScript(getRoleScript);

                if (TelerikComponentsVersion < TelerikComponentsVersion.R12022)
                {
                    innerInput = Find.ByExpression<HtmlInputControl>("class=~k-input-inner");
                }
            }
        }

        public void TypeText(string valueTyped)
        {
            // Uses 50 for the key press time and, through the next overload, 50 for the key hold
            // time.
            TypeText(valueTyped, 50);
        }

        public void TypeText(string valueTyped, int keyPressTime)
        {
            TypeText(valueTyped, keyPressTime, 50);
        }

        /// <summary>
        /// Commits text by typing a number value into the NumericTextBox
        /// </summary>
        /// <param name="valueTyped">Number value to commit</param>
        public void TypeText(string valueTyped, int keyPressTime, int keyHoldTime)
        {
            // Each branch uses a different way of focusing the input, chosen by components
            // version, and all of them type through the desktop keyboard, which sends keys to
            // whatever has focus, so focusing has to come first.
            if (TelerikComponentsVersion < TelerikComponentsVersion.R22022)
            {
                // Scrolling and focusing the browser window come before the click so the
                // desktop-level click and keys reach the page.
                ScrollToVisible();

                OwnerBrowser.Window.SetFocus();

                // If innerInput was not found, this click and the change event below are skipped,
                // and keys go to whatever already has focus.
                innerInput?.MouseClick();

                OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, keyPressTime, keyHoldTime);

                innerInput?.InvokeEvent(ScriptEventType.OnChange);

                if (InputType == KendoInputControlType.MaskedTextBox)
                {
                    OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(Keys.Return);
                }
            }
            else
            {
                if (TelerikComponentsVersion < TelerikComponentsVersion.R12022)
                {
                    if (InputType == KendoInputControlType.MaskedTextBox)
                    {
                        // Masked text boxes get keyboard focus on the data-role element instead of
                        // a click.
                        hiddenElement?.Focus();
                    }
                    else
                    {
                        // Other kinds click the data-role element when it is visible and fall back
                        // to the inner input otherwise; when both are missing nothing is clicked.
                        HtmlInputControl inputElement = hiddenElement?.As<HtmlInputControl>();
                        if (inputElement != null && inputElement.IsVisible())
                        {
                            inputElement.MouseClick();
                        }
                        else
                        {
                            innerInput?.MouseClick();
                        }
                    }

                    OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, keyPressTime, keyHoldTime);
                }
                else
                {
                    if (InputType == KendoInputControlType.MaskedTextBox)
                    {
                        this.Focus();
                    }
                    else
                    {
                        this.MouseClick();
                    }

                    OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, keyPressTime, keyHoldTime);
                }
            }
        }

        public void Clear()
        {
            // Goes through the InputValue setter, so the widget gets value(''); for autocomplete
            // that setter also calls search(), and close() then follows it.
            InputValue = "";
            if (InputType == KendoInputControlType.AutoComplete)
            {
                CallMethod("close()");
            }
        }

        public void ToggleCalendar()
        {
            // The toggle methods call the widget without checking InputType, unlike the matching
            // Opened getters.
            this.CallMethod<string>("dateView.toggle()");
        }

        public void ToggleCombo()
        {
            this.CallMethod<string>("popup.toggle()");
        }

        public void ToggleTimePicker()
        {
            this.CallMethod<string>("timeView.toggle()");
        }

        private static string EscapeScriptString(string value)
        {
            // Backslashes are doubled before quotes are escaped, because in the other order the
            // backslash added before each quote would itself be doubled. Example: C:\it's becomes
            // C:\\it\'s. Null input returns null.
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        private void InitializeInputType()
        {
            // Only the first two classes are checked and the first match returns. Example:
            // "k-widget k-combobox k-x" checks k-widget, then k-combobox, and gives ComboBox; a
            // kind named only in the third class or later is not detected, and InputType keeps its
            // current value.
            string[] classes = this.CssClass.Split(' ');
            int numberOfClassesToCheck = (classes.Length > 2) ? 2 : classes.Length;

            for (int index = 0; index < numberOfClassesToCheck; index++)
            {
                switch (classes[index])
                {
                    case KendoInputConstants.CssNumericTextBox:
                        InputType = KendoInputControlType.NumericTextBox;
                        return;
                    case KendoInputConstants.CssDropDownListTextBox:
                    // Both the older and the R22022 dropdown class names map to DropDownList.
                    case KendoInputConstants.R22022CssDropDownListTextBox:
                        InputType = KendoInputControlType.DropDownList;
                        return;
                    case KendoInputConstants.CssComboBox:
                        InputType = KendoInputControlType.ComboBox;
                        return;
                    case KendoInputConstants.CssAutoComplete:
                        InputType = KendoInputControlType.AutoComplete;
                        return;
                    case KendoInputConstants.CssDatePicker:
                        InputType = KendoInputControlType.DatePicker;
                        return;
                    case KendoInputConstants.CssDateTimePicker:
                        InputType = KendoInputControlType.DateTimePicker;
                        return;
                    case KendoInputConstants.CssTimePicker:
                        InputType = KendoInputControlType.TimePicker;
                        return;
                    case KendoInputConstants.CssMaskedTextBox:
                        InputType = KendoInputControlType.MaskedTextBox;
                        return;
                    case KendoInputConstants.CssDateInput:
                        InputType = KendoInputControlType.DateInput;
                        return;
                    case KendoInputConstants.CssTextBox:
                        InputType = KendoInputControlType.TextBox;
                        return;
                }
            }
        }

        /*****************************************
         * Initialize
         ****************************************/

        protected override void InitializeMatchExpression()
        {
            string[] findClauses;

            // Below R12022 the span is matched by its k-input or k-picker class, otherwise by
            // k-widget.
            if (TelerikComponentsVersion < TelerikComponentsVersion.R12022)
            {
                findClauses = KendoInputConstants.FindClauses;
            }
            else
            {
                findClauses = KendoInputConstants.R32021FindClauses;
            }

            matchExpression = new HtmlFindExpression(findClauses);
        }

    }

    /// <summary>
    /// Class names, keys, titles and find clauses shared by the input wrappers.
    /// </summary>
    public static class KendoInputConstants
    {
        public const string InputKey = "KendoInput";
        public const string CssNumericTextBox = "k-numerictextbox";
        public const string CssDropDownListTextBox = "k-dropdown";
        public const string R22022CssDropDownListTextBox = "k-dropdownlist";
        public const string CssAutoComplete = "k-autocomplete";
        public const string CssDatePicker = "k-datepicker";
        public const string CssDateTimePicker = "k-datetimepicker";
        public const string CssTimePicker = "k-timepicker";
        public const string CssMaskedTextBox = "k-maskedtextbox";
        public const string CssComboBox = "k-combobox";
        public const string CssDateInput = "k-dateinput";
        public const string CssTextBox = "k-textbox";

        public const string CssSpinUp = "k-i-arrow-n";
        public const string CssSpinUpOld = "k-arrow-up";
        public const string CssSpinDown = "k-i-arrow-s";
        public const string CssSpinDownOld = "k-arrow-down";
        public const string CssCalendarIcon = "k-i-calendar";
        public const string CssCalendarIconOld = "k-icon-calendar";
        public const string CssClockIcon = "k-i-clock"; 
        public const string CssClockIconOld = "k-icon-clock";

        public const string NumericTextBoxKey = "KendoNumericTextBox";
        public const string DatePickerKey = "KendoDataPicker";

        public const string CssSpinButton = "k-i-arrow";
        public const string CssSpinButtonOld = "k-arrow";
        public const string CssInputClientObject = "k-input";
        public const string CssToggleButton = "k-select";
        public const string IncreaseValueTitle = "Increase value";
        public const string DecreaseValueTitle = "Decrease value";

        /// <summary>
        /// The regex accepts k-input or k-picker only when no hyphen follows, but a span whose
        /// class list also holds a plain k-input would still match, hence the explicit
        /// k-input-spinner exclusion.
        /// </summary>
        public static readonly string[] FindClauses = new string[]
            {
                // should contain "k-input"
                "class=#k-input(?!-)|k-picker(?!-)",

                // should be SPAN element
                "tagname=span", 

                // should explicitly exclude the blazor ones
                "class=!telerik-blazor",
                "class=!k-input-spinner"
            };

        /// <summary>
        /// Used for R12022 and later by InitializeMatchExpression.
        /// </summary>
        public static readonly string[] R32021FindClauses = new string[]
            {
                "class=~k-widget",      // 3.2022.2+

                // should be SPAN element
                "tagname=span", 

                // should explicitly exclude the blazor ones
                "class=!telerik-blazor"
            };
    }
}
