/*
 * Verifies whether a RadCalendar's fast-navigation popup is shown. The recording constructor turns
 * a bool into IsOrIsNot. Verify compares that with the control's PopupVisible and throws a
 * VerificationException carrying the expected and actual values, while ToCode emits the same check
 * by property name. GetQuickTasks offers FastNavigationVisibleQuickTask.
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
    /// For internal purposes
    /// </summary>
    [Serializable]
    [DataContract(Name = "FastNavigationVisibleVerificationDescriptor")]
    public class FastNavigationVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructor

        public FastNavigationVisibleVerificationDescriptor(Element radCalendar, bool value)
            : base(radCalendar)
        {
            // true maps to Is and false maps to IsNot.
            IsOrIsNot = value == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
        }

        public FastNavigationVisibleVerificationDescriptor()
        { }

        #endregion

        #region Overriden Methods

        protected override string Description
        {
            // Yields "RadCalendar FastNavigation popup is visible." or "RadCalendar FastNavigation
            // popup is not visible."
            get { return String.Format("RadCalendar FastNavigation popup {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FastNavigationVisibleQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadCalendarHtmlControl radCalendar = ControlElement.As<RadCalendarHtmlControl>();

            bool actualValue = radCalendar.PopupVisible;
            // Is means the popup must be visible; IsNot means it must be hidden.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;

            if (expectedValue != actualValue)
            {
                string defaultMessage = "RadCalendar: FastNavigation visibility verification failed.";
                // Expected and actual are passed as the "True"/"False" strings from bool.ToString.
                throw new VerificationException(targetBrowser, this, defaultMessage, expectedValue.ToString(), actualValue.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            string message = "RadCalendarFastNavigation visibility verification failed.";
            // Hands the property name and the expected bool to the base ToCode overload, so the
            // generated test checks PopupVisible against the same value.
            ToCode(message, typeof(RadCalendarHtmlControl), "PopupVisible", IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
