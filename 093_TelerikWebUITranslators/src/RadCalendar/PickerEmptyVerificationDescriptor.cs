/*
 * Verifies whether a RadPicker is empty. The recording constructor maps the bool to IsOrIsNot,
 * passes the name "RadPicker" and the element to the base, and registers RadPickerHtmlControl.
 * Verify reads the control's IsEmpty, which calls the client isEmpty() method, and throws a
 * VerificationException on a mismatch. ToCode emits the same check against IsEmpty, and
 * GetQuickTasks offers PickerEmptyQuickTask.
 */
using System;
using System.ComponentModel;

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
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// For Picker Is Empty Verification Descriptor
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerIsEmptyVerification")]
    public class PickerEmptyVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructor

        public PickerEmptyVerificationDescriptor(Element picker, bool value)
            : base("RadPicker", picker)
        {
            IsOrIsNot = value == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPickerHtmlControl));
        }

        public PickerEmptyVerificationDescriptor()
        { }

        #endregion

        #region Overriden Methods

        protected override string Description
        {
            // Produces "is empty." or "is not empty."; the control name is not part of this text.
            get { return String.Format("{0} empty.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerEmptyQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadPickerHtmlControl radPicker = ControlElement.As<RadPickerHtmlControl>();
            // IsEmpty passes no fallback value to CallMethod, unlike the popup properties of
            // RadPickerHtmlControl.
            bool actualValue = radPicker.IsEmpty;
            // True when IsOrIsNot is Is, so a mismatch in either direction fails.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;
            if (expectedValue != actualValue)
            {
                string defaultMessage = "RadPicker: 'is empty' verification failed";
                throw new VerificationException(targetBrowser, this, defaultMessage, expectedValue.ToString(), actualValue.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            string message = "RadCalendar: 'is empty' verification failed";
            // The generated check names the IsEmpty property as a string along with the expected
            // bool, so it must stay in step with that property's name.
            ToCode(message, typeof(RadPickerHtmlControl), "IsEmpty", IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
