/*
 * Wraps a Blazor date picker. After ValidateControl passes, AssignElement waits for the script
 * instances, finds the inner date input and the toggle button by version-specific classes, and
 * reads the data id of the calendar popup. IsOpened uses that id to ask the calendar's script
 * instance whether it is bound, and Toggle clicks the stored button and then sleeps. The constants
 * class holds the picker's find clauses and class names.
 */
using System.Threading;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.DateInput;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.DatePicker
{
    /// <summary>
    /// Represents a wrapper for TelerikBlazorDatePicker native implementation
    /// </summary>
    public class TelerikBlazorDatePicker : TelerikBlazorContainerControlBase
    {
        private HtmlControl toggleButton;
        private TelerikBlazorDateInput input;
        /// <summary>
        /// Data id of the popup element, read once in AssignElement; IsOpened builds its script
        /// from it.
        /// </summary>
        private string calendarId;

        #region API

        public TelerikBlazorDatePicker()
        {
        }

        public TelerikBlazorDatePicker(Element element) : base(element) { }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = new HtmlFindExpression(TelerikBlazorDatePickerConstants.FindClauses);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Waits before the script lookup into TelerikBlazor._instances further down.
                this.OwnerBrowser.Actions.WaitForTelerikBlazorInstances(5000);

                // Below the 10000 threshold the input has k-input-inner and the toggle has
                // k-button; from 10000 on they are k-input and k-select.
                if ((int)TelerikComponentsVersion < 10000) 
                {
                    input = this.Find.ByExpression("tagname=input", "class=~k-input-inner")
                        .As<TelerikBlazorDateInput>();

                    toggleButton = this.Find.ByExpression("class=~k-button")
                        .As<HtmlControl>();
                }
                else
                {
                    input = this.Find.ByExpression("tagname=input", "class=~k-input")
                        .As<TelerikBlazorDateInput>();

                    toggleButton = this.Find.ByExpression("class=~k-select")
                        .As<HtmlControl>();
                }

                var currentContainerId = TelerikBlazorContainerControlBaseActions.GetElementDataId(this);
                // The popup's data-id attribute keys the calendar's own instance, which is
                // separate from this picker's instance.
                calendarId = OwnerBrowser.Actions.InvokeScript("TelerikBlazor._instances['" + currentContainerId +
                                       "'].popupElement.attributes['data-id'].value");
            }
        }

        /// <summary>
        /// Indicates whether the calendar is opened or not
        /// </summary>
        public bool IsOpened
        {
            get
            {
                var script = "TelerikBlazor._instances['" + calendarId + "'].bound";

                var state = OwnerBrowser.Actions.InvokeScript(script);

                bool isOpened = false;

                // Any result that is not a boolean string, such as an empty or undefined value,
                // counts as closed.
                if (bool.TryParse(state, out isOpened))
                {
                    return isOpened;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the TelerikBlazorDateInput, which manages the value of this TelerikBlazorDatePicker instance
        /// </summary>
        public TelerikBlazorDateInput DateInput
        {
            get
            {
                return input;
            }
        }

        /// <summary>
        /// Toggles the Picker by click or programmatic toggle in TelerikBlazorDatePicker implemenattion
        /// </summary>
        /// <param name="simulateRealClick">Determines whether to use real native click or actions click. False is default.</param>
        /// <param name="updateDelay">How long to wait after toggling. In milliseconds.</param>
        public void Toggle(bool simulateRealClick = false, int updateDelay = 200)
        {
            if (simulateRealClick) 
            {
                toggleButton.MouseClick();
            }
            else 
            {
                toggleButton.Click();
            }

            // The sleep follows either kind of click, so callers wait updateDelay milliseconds,
            // 200 by default, before reading IsOpened.
            Thread.Sleep(updateDelay);
        }

        #endregion
    }

    public class TelerikBlazorDatePickerConstants
    {
        public const string Name = "TelerikBlazorDatePicker";
        public const string DatePickerClass = "k-datepicker";

        /// <summary>
        /// Both classes must be present on the picker's root element.
        /// </summary>
        public static string[] FindClauses = { "class=~" + DatePickerClass, "class=~telerik-blazor" };

        public const string ToggleButtonIconClass = "k-i-calendar";//R3 only
        public const string ToggleButtonClass = "k-button";

        /// <summary>
        /// AssignElement uses k-select and k-button as literals rather than through these
        /// constants.
        /// </summary>
        public const string R32021ToggleButtonContainerClass = "k-select";
    }
}
