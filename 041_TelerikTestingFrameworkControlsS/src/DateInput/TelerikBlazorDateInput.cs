/*
 * Drives the date input of Blazor date components from tests, reading state through scripts
 * against TelerikBlazor._instances keyed by the element's data id. AssignElement must run first,
 * because it stores the wrapping span that IsValid inspects. Text reads the input element, while
 * Format and DateTime ask the script instance. Setting DateTime focuses the input, steps the
 * keyboard through each format segment, then writes a script Date, fires onElementInput and calls
 * Refresh. Thresholds on TelerikComponentsVersion pick the class names and how far up the root
 * span sits.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Windows.Forms;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.DateInput
{
    /// <summary>
    /// Represents a wrapper for TelerikBlazorDateInputimplementation
    /// </summary>
    public class TelerikBlazorDateInput : TelerikBlazorContainerControlBase
    {
        /// <summary>
        /// Assigned only by AssignElement, as the parent or grandparent span of the input depending
        /// on the version, so IsValid needs AssignElement to have run with a valid control.
        /// </summary>
        private HtmlSpan rootElement;
        private const int WaitTime = 500;
        /// <summary>
        /// Each match is one run of a single format letter, so the match count is the number of
        /// segments stepped through; MM/dd/yyyy gives three matches: MM, dd and yyyy.
        /// </summary>
        private Regex regEx = new Regex(@"(E+|a+|Y+|y+|M+|m+|D+|d+|H+|h+|S+|s+)");

        #region API

        public TelerikBlazorDateInput()
        {
        }

        public TelerikBlazorDateInput(Element element) : base(element) { }

        /// <summary>
        /// Indicates whether the input is valid or not
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The invalid class is checked on the root span, not on the input itself.
                if ((int)TelerikComponentsVersion < 10000)
                    return !rootElement.CssClass.Contains("k-invalid");

                return !rootElement.CssClass.Contains("k-state-invalid");
            }
        }

        /// <summary>
        /// Gets the value displayed in the date input as string
        /// </summary>
        public string Text
        {
            get
            {
                return BaseElement.As<HtmlInputText>().Text;
            }
        }

        /// <summary>
        /// Gets the current format of the DateTimePicker workSet.
        /// </summary>
        string GetWorkSetFormat()
        {
            // PerfromDateUpdate only counts the segments of this format; it never parses a date
            // with it.
            var elementId = TelerikBlazorContainerControlBaseActions.GetElementDataId(this);
            var script = "TelerikBlazor._instances['" + elementId + "'].currentFormat";
            return OwnerBrowser.Actions.InvokeScript(script);
        }

        /// <summary>
        /// Gets the format of the input
        /// </summary>
        public string Format
        {
            get
            {
                var elementId = TelerikBlazorContainerControlBaseActions.GetElementDataId(this);
                var script = "TelerikBlazor._instances['" + elementId + "'].options.format";
                var format = OwnerBrowser.Actions.InvokeScript(script);

                // Maps a to t and E to d, so EEE, MM/dd/yyyy hh:mm a becomes ddd, MM/dd/yyyy hh:mm
                // t; UpdateDateTime parses with this when no format is given.
                return format.Replace('a', 't').Replace('E', 'd');
            }
        }

        /// <summary>
        /// Gets the date time value of the input
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                var elementId = TelerikBlazorContainerControlBaseActions.GetElementDataId(this);
                // Yields milliseconds since the Unix epoch from getTime, or -1 when
                // dateObject.date is not set.
                var script = "TelerikBlazor._instances['" + elementId + "'].dateObject.date ? TelerikBlazor._instances['" + elementId + "'].dateObject.value.getTime() : -1";
                // Double.Parse uses the current culture and throws if the script result is not a
                // number.
                var dateTimeJs = Double.Parse(OwnerBrowser.Actions.InvokeScript(script));

                if (dateTimeJs == -1)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    // This DateTime has Unspecified kind, which ToLocalTime treats as UTC, so 0
                    // milliseconds becomes midnight of the epoch in UTC converted to the test
                    // machine's local time.
                    var unixTimeDateTime = new DateTime(1970, 1, 1);
                    unixTimeDateTime = unixTimeDateTime.AddMilliseconds(dateTimeJs);
                    return unixTimeDateTime.ToLocalTime();
                }
            }
            set
            {
                // Refresh runs after the write so later reads see the updated DOM.
                PerfromDateUpdate(value);
                Refresh();
            }
        }

        void PerfromDateUpdate(DateTime date)
        {
            OwnerBrowser.Window.SetFocus();

            // Below the 10000 threshold the input gets a real mouse click; from 10000 on it is
            // only focused.
            if ((int)TelerikComponentsVersion < 10000)
            {
                MouseClick();
            }
            else
            {
                Focus();
            }
            Thread.Sleep(WaitTime);

            // These three presses run before the segment loop so the walk begins from the start of
            // the input.
            OwnerBrowser.Desktop.KeyBoard.KeyPress(Keys.Home);
            OwnerBrowser.Desktop.KeyBoard.KeyPress(Keys.Right);
            OwnerBrowser.Desktop.KeyBoard.KeyPress(Keys.Left);

            var matches = regEx.Matches(GetWorkSetFormat());
            // One Up and one Right per segment, so MM/dd/yyyy gives three pairs; the final value
            // comes from the script below, not from these presses.
            for (int i = 0; i < matches.Count; i++)
            {
                OwnerBrowser.Desktop.KeyBoard.KeyPress(Keys.Up);
                OwnerBrowser.Desktop.KeyBoard.KeyPress(Keys.Right);
            }
            
            // The script Date takes a zero-based month, hence Month - 1, so month 3 is passed as
            // 2; onElementInput runs only after _value is replaced.
            var script = String.Format("TelerikBlazor._instances['{0}'].dateObject._value = new Date({1}, {2}, {3}, {4}, {5}, {6}, {7}); TelerikBlazor._instances['{0}'].onElementInput();", 
                TelerikBlazorContainerControlBaseActions.GetElementDataId(this),
                date.Year,
                date.Month - 1,
                date.Day,
                date.Hour,
                date.Minute,
                date.Second,
                date.Millisecond);

            OwnerBrowser.Actions.InvokeScript(script);
        }

        /// <summary>
        /// Updates the DateTime of the input with a date string and optional format. If no format is specified,
        /// the format of the input is used.
        /// </summary>
        /// <param name="date">The date as string</param>
        /// <param name="format">A valid Telerik Blazor format. For example DateTimePicker's</param>
        public void UpdateDateTime(string date, string format = null)
        {
            // When the caller leaves the format out, the input's own format is used.
            this.DateTime = TelerikBlazorDateParser.Parse(date, format ?? Format);
        }

        #endregion

        /// <summary>
        /// Calls Element.As&lt;T&gt; or CastElement&lt;T&gt;. (overridden in control type derived classed to return elements of derived type).
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // When ValidateControl fails, rootElement keeps whatever value it had before.
            if (ValidateControl())
            {
                // Parent versus grandparent lines up with the -1 and -2 constraint offsets in
                // InitializeMatchExpression.
                if ((int)TelerikComponentsVersion < 10000)
                    rootElement = BaseElement.Parent.As<HtmlSpan>();
                else
                    rootElement = BaseElement.Parent.Parent.As<HtmlSpan>();
            }
        }

        protected override void InitializeMatchExpression()
        {
            // Three bands: below 9997 the root uses RootElementFindExpression, from 9997 to 9999
            // the R22022 root with offset -1, and from 10000 on k-input with offset -2.
            if ((int)TelerikComponentsVersion < 9997)
            {
                var findExpression = new HtmlFindExpression("class=~k-input-inner");
                var parentHierarchyConstraint1 = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorDateInputConstants.RootElementFindExpression), -1);
                findExpression.AddHierarchyConstraint(parentHierarchyConstraint1);
                matchExpression = findExpression;
            }
            else if ((int)TelerikComponentsVersion < 10000)
            {
                var findExpression = new HtmlFindExpression("class=~k-input-inner");
                var parentHierarchyConstraint1 = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorDateInputConstants.R22022RootElementFindExpression), -1);
                findExpression.AddHierarchyConstraint(parentHierarchyConstraint1);
                matchExpression = findExpression;
            }
            else
            {
                var findExpression = new HtmlFindExpression("class=~k-input");
                var parentHierarchyConstraint1 = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorDateInputConstants.R22022RootElementFindExpression), -2);
                findExpression.AddHierarchyConstraint(parentHierarchyConstraint1);
                matchExpression = findExpression;
            }
        }
    }
}
