using System.Threading;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.DateInput;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.DateTimePicker
{
    /// <summary>
    /// Represents a wrapper for TelerikBlazorDateTimePicker native implementation
    /// </summary>
    public class TelerikBlazorDateTimePicker : TelerikBlazorContainerControlBase
    {
        private HtmlControl toggleButton;
        private TelerikBlazorDateInput input;
        private string dateTimeSelectorId;

        #region API

        public TelerikBlazorDateTimePicker()
        {
        }

        public TelerikBlazorDateTimePicker(Element element) : base(element) { }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = new HtmlFindExpression(TelerikBlazorDateTimePickerConstants.FindClauses);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Waits up to 5000 ms for the client-side instances, because the anchored selector
                // id is read from them.
                this.OwnerBrowser.Actions.WaitForTelerikBlazorInstances(5000);

                // Below 10000, the input has k-input-inner and the toggle is a k-button. From
                // 10000 on, they are k-input and k-select.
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

                dateTimeSelectorId = TelerikBlazorContainerControlBaseActions.GetAnchoredElementDataId(this);
            }
        }

        /// <summary>
        /// Indicates whether the calendar is opened or not
        /// </summary>
        public bool IsOpened
        {
            get
            {
                // bound is true while the selector popup is attached. Any result that does not
                // parse as a bool, such as undefined, is treated as closed.
                var script = "TelerikBlazor._instances['" + dateTimeSelectorId + "'].bound";

                var state = OwnerBrowser.Actions.InvokeScript(script);

                bool isOpened = false;

                if (bool.TryParse(state, out isOpened))
                {
                    return isOpened;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the TelerikBlazorDateInput, which manages the value of this TelerikBlazorDateTimePicker instance
        /// </summary>
        public TelerikBlazorDateInput DateInput
        {
            get
            {
                return input;
            }
        }

        /// <summary>
        /// Toggles the Picker by click or programmatic toggle in TelerikBlazorDateTimePicker implemenattion
        /// </summary>
        /// <param name="simulateRealClick">Determines whether to use real native click or actions click. False is default.</param>
        public void Toggle(bool simulateRealClick = false)
        {
            if (simulateRealClick)
            {
                toggleButton.MouseClick();
            }
            else
            {
                toggleButton.Click();
            }
        }

        /// <summary>
        /// Selects today's date
        /// </summary>
        /// <param name="simulateRealClick">Determines whether to use real native click or actions click. False is default.</param>
        /// <param name="toggleDelay">How long to wait after toggling before executing the next step. In milliseconds.</param>
        public void SelectToday(bool simulateRealClick = false, int toggleDelay = 1500)
        {
            // Toggling only when closed keeps a second click from shutting an already open popup.
            if(!IsOpened)
            {
                Toggle(simulateRealClick);

                Thread.Sleep(toggleDelay);
            }

            // The popup is rendered after the toggle, so the DOM tree must be reloaded before
            // searching inside it.
            OwnerBrowser.RefreshDomTree();

            var dateTimeSelector = TelerikBlazorContainerControlBaseActions.FindControlByDataId<HtmlControl>(this, dateTimeSelectorId);

            var datesGroup = dateTimeSelector.Find.ByExpression("class=~k-group-start")
                .As<HtmlControl>();

            // Switches the selector to its date view first, because the today button lives there.
            datesGroup.Click(simulateRealClick);

            var todayButton = dateTimeSelector.Find.ByExpression("class=~k-nav-today")
                .As<HtmlControl>();

            todayButton.Click(simulateRealClick);

            // The date is only committed by the accept button; without this click the selection is
            // not applied.
            var acceptButton = dateTimeSelector.Find.ByExpression(TelerikBlazorDateTimePickerConstants.SelectorSetFindExpression)
                .As<HtmlControl>();

            acceptButton.Click(simulateRealClick);
        }

        /// <summary>
        /// Selects the current time
        /// </summary>
        /// <param name="simulateRealClick">Determines whether to use real native click or actions click. False is default.</param>
        /// <param name="toggleDelay">How long to wait after toggling before executing the next step. In milliseconds.</param>
        public void SelectNow(bool simulateRealClick = false, int toggleDelay = 1500)
        {
            if (!IsOpened)
            {
                Toggle(simulateRealClick);

                Thread.Sleep(toggleDelay);
            }

            OwnerBrowser.RefreshDomTree();

            var dateTimeSelector = TelerikBlazorContainerControlBaseActions.FindControlByDataId<HtmlControl>(this, dateTimeSelectorId);

            // Switches to the time view, where the now button lives.
            var timesGroup = dateTimeSelector.Find.ByExpression("class=~k-group-end")
                .As<HtmlControl>();

            timesGroup.Click(simulateRealClick);

            var todayButton = dateTimeSelector.Find.ByExpression(TelerikBlazorDateTimePickerConstants.SelectorNowFindExpression)
                .As<HtmlControl>();

            // An accept click follows here, as in SelectToday. The variable name says today, but
            // it holds the now button.
            todayButton.Click(simulateRealClick);

            var acceptButton = dateTimeSelector.Find.ByExpression(TelerikBlazorDateTimePickerConstants.SelectorSetFindExpression)
                .As<HtmlControl>();

            acceptButton.Click(simulateRealClick);
        }

        #endregion
    }

    public class TelerikBlazorDateTimePickerConstants
    {
        public const string Name = "TelerikBlazorDateTimePicker";
        public const string DateTimePickerClass = "k-datetimepicker";

        public static string[] FindClauses = { "class=~" + DateTimePickerClass, "class=~telerik-blazor" };
        public static string[] DateSelectorFindClauses = { "class=~k-datetime-selector" };

        /// <summary>
        /// These expressions duplicate literals used inline in SelectToday and SelectNow. Change
        /// both places together.
        /// </summary>
        public const string SelectorDateFindExpression = "class=~k-group-start";
        public const string SelectorTimeFindExpression = "class=~k-group-end";
        public const string SelectorTodayFindExpression = "class=~k-nav-today";
        public const string SelectorSetFindExpression = "class=~k-time-accept";
        public const string SelectorNowFindExpression = "class=~k-time-now";

        public const string ToggleButtonIconClass = "k-i-calendar";
        public const string ToggleButtonClass = "k-button";

        public const string DateSelectorName = "TelerikBlazorDateSelector";
    }
}
