using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Provides wait extension methods for the <see cref="HtmlSelect"/>.
    /// </summary>
    public static class HtmlWaitExtensions
    {
        /// <summary>
        /// Waits until the selected index of the drop down equals the specified index.
        /// </summary>
        /// <param name="wait"></param>
        /// <param name="index"></param>
        /// <param name="timeout"></param>
        public static void ForSelectedIndex(this HtmlWait wait, int index, int timeout)
        {
            // Polls until the live selected index equals the expected one or the timeout runs out;
            // the wrapped control has to be an HtmlSelect.
            wait._syncWait.For<HtmlSelect, int>(
                (select, expected) => select.SelectedIndex == expected,
                wait._control as HtmlSelect, index, timeout);
        }

        /// <summary>
        /// Waits until the value of the selected option equals the specified value (case insensitive).
        /// </summary>
        /// <param name="wait"></param>
        /// <param name="value"></param>
        /// <param name="timeout"></param>
        public static void ForSelectedValue(this HtmlWait wait, string value, int timeout)
        {
            // With nothing selected, SelectedOption is null, so this check returns false and
            // polling continues. SelectedOption reads selectedIndex from the page, so it is read
            // once per poll.
            wait._syncWait.For<HtmlSelect, string>(
                (select, expected) =>
                {
                    HtmlOption selected = select.SelectedOption;
                    return selected != null && selected.Value.Equals(expected, StringComparison.OrdinalIgnoreCase);
                },
                wait._control as HtmlSelect, value, timeout);
        }
    }

    /// <summary>
    /// Object Model for <c>'select'</c> HTML control.
    /// </summary>
    public class HtmlSelect : HtmlContainerControl
    {
        private List<HtmlOption> _optionsList;

        public HtmlSelect(Element element) : base(element) { }

        public HtmlSelect() { }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // This must always be a select element control
            ValidateTag("select");

            // The list is rebuilt every time an element is assigned, so options from an earlier
            // element never carry over.
            _optionsList = new List<HtmlOption>();
            GetOptions();
        }

        private void GetOptions()
        {
            // Takes every option below the select, including those inside optgroups, in document
            // order, so list positions match selectedIndex.
            foreach (Element optionElement in Find.AllByTagName("option"))
            {
                _optionsList.Add(new HtmlOption(optionElement));
            }
        }

        /// <summary>
        /// Gets the selected option, or null when none is selected.
        /// </summary>
        public HtmlOption SelectedOption
        {
            get
            {
                int index = SelectedIndex;
                // selectedIndex is -1 when nothing is selected or when it cannot be read; both
                // give null here.
                if (index >= 0)
                    return _optionsList[index];
                return null;
            }
        }

        /// <summary>
        /// Gets the selected index, or -1 when it cannot be read.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                try
                {
                    return _element.GetValue<int>("selectedIndex");
                }
                catch
                {
                    // Any failure to read the property is reported the same way as having no
                    // selection.
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the option at the specified index.
        /// </summary>
        /// <param name="index"></param>
        public HtmlOption this[int index]
        {
            get { return _optionsList[index]; }
        }

        /// <summary>
        /// Gets the options of this drop down.
        /// </summary>
        public ReadOnlyCollection<HtmlOption> Options
        {
            // A new read-only view over the live list each time; options added to the page after
            // assignment are not included.
            get { return new ReadOnlyCollection<HtmlOption>(_optionsList); }
        }

        /// <summary>
        /// Selects the specified options.
        /// </summary>
        /// <param name="options"></param>
        public void MultiSelect(params HtmlOption[] options)
        {
            foreach (HtmlOption option in options)
            {
                // Only sets options to selected; options already selected stay selected.
                option.Selected = true;
            }
        }

        /// <summary>
        /// Selects the options at the specified indexes and deselects all others.
        /// </summary>
        /// <param name="indexes"></param>
        public void MultiSelectByIndex(params int[] indexes)
        {
            for (int i = 0; i < Options.Count; i++)
            {
                // Options are rebuilt on every pass; an index outside the list is simply ignored.
                Options[i].Selected = indexes.Contains(i);
            }
        }

        /// <summary>
        /// Selects the options with the specified texts (case insensitive) and deselects all others.
        /// </summary>
        /// <param name="textStrings"></param>
        public void MultiSelectByText(params string[] textStrings)
        {
            foreach (HtmlOption option in _optionsList)
            {
                // A text that matches no option selects nothing, and every other option is
                // cleared.
                option.Selected = textStrings.Contains(option.Text, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Selects the options with the specified values (case insensitive) and deselects all others.
        /// </summary>
        /// <param name="values"></param>
        public void MultiSelectByValue(params string[] values)
        {
            foreach (HtmlOption option in _optionsList)
            {
                option.Selected = values.Contains(option.Value, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Selects the option at the specified index.
        /// </summary>
        /// <param name="index"></param>
        public void SelectByIndex(int index)
        {
            // By default no OnChange event is raised; use the overload to fire it.
            SelectByIndex(index, false, true);
        }

        /// <summary>
        /// Selects the option at the specified index and optionally invokes the OnChange event.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="invokeOnChangeEvent"></param>
        /// <param name="initEvent"></param>
        public void SelectByIndex(int index, bool invokeOnChangeEvent, bool initEvent = true)
        {
            // The selection goes through the browser actions first; the optional OnChange event
            // follows only after it.
            _browser.Actions.SelectDropDown(_element, index);
            if (invokeOnChangeEvent)
                InvokeOnChange(initEvent);
        }

        /// <summary>
        /// Selects the option with the specified text.
        /// </summary>
        /// <param name="text"></param>
        public void SelectByText(string text)
        {
            SelectByText(text, false, true);
        }

        /// <summary>
        /// Selects the first option whose text contains the specified partial text.
        /// </summary>
        /// <param name="partialText"></param>
        /// <param name="invokeOnChangeEvent"></param>
        public void SelectByPartialText(string partialText, bool invokeOnChangeEvent)
        {
            StringBuilder searched = new StringBuilder();
            foreach (HtmlOption option in _optionsList)
            {
                // The match is the first option in list order, and case counts here, unlike the
                // multi-select methods.
                if (option.Text.IndexOf(partialText, 0) != -1)
                {
                    // Selects by the full text of the match, so an earlier option with the same
                    // text could be the one chosen.
                    SelectByText(option.Text, invokeOnChangeEvent, true);
                    return;
                }
                searched.AppendLine(option.Text);
            }

            // The message lists every option text searched, one per line, to help find the
            // mismatch.
            throw new ArgumentException(string.Format("Unable to find the partial text '{0}'. Options (Text) searched: \r\n{1}", partialText, searched.ToString()));
        }

        /// <summary>
        /// Selects the option with the specified text and optionally invokes the OnChange event.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="invokeOnChangeEvent"></param>
        /// <param name="initEvent"></param>
        public void SelectByText(string text, bool invokeOnChangeEvent, bool initEvent = true)
        {
            _browser.Actions.SelectDropDown(_element, text);
            if (invokeOnChangeEvent)
                InvokeOnChange(initEvent);
        }

        /// <summary>
        /// Selects the option with the specified (HTML decoded) value.
        /// </summary>
        /// <param name="value"></param>
        public void SelectByValue(string value)
        {
            // Decodes entities first, so "a&amp;b" selects the option whose value is "a&b".
            string decodedValue = WebUtility.HtmlDecode(value);
            SelectByValue(decodedValue, false, true);
        }

        /// <summary>
        /// Selects the first option whose (HTML decoded) value contains the specified partial value.
        /// </summary>
        /// <param name="partialValue"></param>
        /// <param name="invokeOnChangeEvent"></param>
        public void SelectByPartialValue(string partialValue, bool invokeOnChangeEvent)
        {
            StringBuilder searched = new StringBuilder();
            string decodedPartial = WebUtility.HtmlDecode(partialValue);
            foreach (HtmlOption option in _optionsList)
            {
                string decodedValue = WebUtility.HtmlDecode(option.Value);
                // Both sides are decoded before comparing, so an encoded partial can match a plain
                // value and the other way round.
                if (decodedValue.IndexOf(decodedPartial, 0) != -1)
                {
                    SelectByValue(decodedValue, invokeOnChangeEvent, true);
                    return;
                }
                searched.AppendLine(decodedValue);
            }

            throw new ArgumentException(string.Format("Unable to find the partial value '{0}'. Options (Values) searched: \r\n{1}", partialValue, searched.ToString()));
        }

        /// <summary>
        /// Selects the option with the specified value and optionally invokes the OnChange event.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="invokeOnChangeEvent"></param>
        /// <param name="initEvent"></param>
        public void SelectByValue(string value, bool invokeOnChangeEvent, bool initEvent = true)
        {
            // The third argument makes the browser match on the option value rather than its text.
            _browser.Actions.SelectDropDown(_element, value, true);
            if (invokeOnChangeEvent)
                InvokeOnChange(initEvent);
        }

        /// <summary>
        /// Invokes the OnChange event, retrying once after a short pause on failure.
        /// </summary>
        /// <param name="initEvent"></param>
        protected virtual void InvokeOnChange(bool initEvent)
        {
            try
            {
                InvokeEvent(ScriptEventType.OnChange);
            }
            catch (Exception ex)
            {
                // The first failure is only logged; if the retry after a 100 ms pause fails too,
                // its exception reaches the caller.
                TraceInfo.Execution.WriteException(ex, "Error invoking the OnChange on drop down.");
                Thread.Sleep(100);
                InvokeEvent(ScriptEventType.OnChange);
            }
        }
    }
}
