using System;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX <b>RadPicker</b> 
    /// HtmlControl to be used during an IsOrIsNot verification action.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="TimeViewVisibleVerificationDescriptor")]
    public class TimeViewVisibleVerificationDescriptor
    : IsOrIsNotVerificationDescriptor
    {
        #region Public

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="radPicker">The picker element.</param>
        /// <param name="value">Whether the time view popup is expected to be visible.</param>
        public TimeViewVisibleVerificationDescriptor(Element radPicker, bool value)
          : base("RadPicker", radPicker)
        {
            // The expected visibility is stored only as Is or IsNot.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Registers the picker control type so that As can wrap the element in Verify.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadPickerHtmlControl));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeViewVisibleVerificationDescriptor() { }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "Picker's TimeView popup {0} visible",
                  (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }
        #endregion

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns>The quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TimeViewVisibleQuickTask() };
        }

        /// <summary>
        /// Verify routine.
        /// </summary>
        /// <param name="targetBrowser">The target browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadPickerHtmlControl element = this.ControlElement.As<RadPickerHtmlControl>();

            bool childVisibleTimeState = element.IsTimePopupVisible;
            bool expectedVisibleTimeState =
              (IsOrIsNot == SimpleBooleanLogic.Is);
            // A failure reports both booleans as text, for example expected True, actual False.
            if (expectedVisibleTimeState != childVisibleTimeState)
            {
                string message = "RadTimePicker: timeview popup visibility verification failed.";
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(
                  targetBrowser, this, message,
                  expectedVisibleTimeState.ToString(), childVisibleTimeState.ToString());
            }
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = "RadPicker: timeview popup visibility verification failed.";
            // The emitted code targets the "TimePopupVisible" property, while Verify reads
            // IsTimePopupVisible.
            ToCode(message, typeof(RadPickerHtmlControl), "TimePopupVisible",
              IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
