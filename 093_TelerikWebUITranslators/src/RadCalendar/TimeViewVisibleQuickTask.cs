/*
 * Quick task that captures whether a RadPicker's time popup is open and turns that state into a
 * TimeViewVisibleVerificationDescriptor.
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
    /// <summary>
    /// Represents the quick task for RadPicker's TimeView visibility.
    /// </summary>
    public class TimeViewVisibleQuickTask : RadControlQuickTask
    {
        private Boolean visible;

        protected override string DisplayMessage
        {
            get { return String.Format("timeview is {0}.", this.visible ? "visible" : "not visible"); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadPicker");
            // The picker is read through ControlElement after base initialisation with the
            // "RadPicker" name, not directly from currentElement.
            RadPickerHtmlControl radPicker = this.ControlElement.As<RadPickerHtmlControl>();
            // IsTimePopupVisible calls the client isTimePopupVisible() with false as its default.
            this.visible = radPicker.IsTimePopupVisible;
            // Returns the visibility itself, so the result is true only when the time popup is
            // open.
            return this.visible;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TimeViewVisibleVerificationDescriptor(this.ControlElement, this.visible);
        }
    }
    
}
