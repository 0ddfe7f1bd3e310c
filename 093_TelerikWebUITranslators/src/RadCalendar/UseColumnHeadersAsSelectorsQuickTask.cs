/*
 * Quick task that reads whether a RadCalendar's UseColumnHeadersAsSelectors setting is on and
 * builds a UseColumnHeadersAsSelectorsVerificationDescriptor that expects that value.
 */
using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class UseColumnHeadersAsSelectorsQuickTask : RadControlQuickTask
    {
        bool value;
        protected override string DisplayMessage
        {
            // Shows "UseColumnHeadersAsSelectors is enabled." or "UseColumnHeadersAsSelectors is
            // disabled."
            get { return String.Format("UseColumnHeadersAsSelectors is {0}.", this.value ? "enabled" : "disabled"); }
        }

        public override bool Initialize(Element currentElement)
        {
            // Base initialisation runs first; the calendar is then read through ControlElement.
            base.Initialize(currentElement);

            RadCalendarHtmlControl radCalendar = ControlElement.As<RadCalendarHtmlControl>();
            this.value = radCalendar.UseColumnHeadersAsSelectors;
            // Returns the setting itself, so the result is true only when the option is enabled.
            return this.value;
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured value becomes the descriptor's expected value.
            return new UseColumnHeadersAsSelectorsVerificationDescriptor(this.ControlElement, this.value);
        }
    }
}
