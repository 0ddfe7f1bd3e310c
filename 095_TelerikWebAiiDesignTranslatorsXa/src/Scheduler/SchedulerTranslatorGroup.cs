namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    using System.Drawing;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;

    /// <summary>
    /// Translator for registering actions for Telerik RadScheduler.
    /// </summary>
    public class SchedulerTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        /// <summary>
        /// Gets the name of this translator.
        /// </summary>
        public override string ControlName
        {
            get { return "RadScheduler"; }
        }

        /// <summary>
        /// Gets the identify icon.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                // The icon comes from the project resources.
                return Resources.Scheduler;
            }
        }

        /// <summary>
        /// Gets the technology this control is based upon. In Silverlight.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Silverlight;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loading all controls sub-translators.
        /// </summary>
        public override void LoadLocators()
        {
            // Every sub-translator has to be registered here, or its locators and steps never take
            // effect. These include the presenter subclasses and the appointment and time slot
            // translators, which name other translators as their parents.
            this.Translators.Add(new SchedulerTranslator());
            this.Translators.Add(new SchedulerDayPresenterTranslator());
            this.Translators.Add(new SchedulerWeekPresenterTranslator());
            this.Translators.Add(new SchedulerMonthPresenterTranslator());
            this.Translators.Add(new SchedulerTimelinePresenterTranslator());
            this.Translators.Add(new AppointmentsControlTranslator());
            this.Translators.Add(new AppointmentItemTranslator());
            this.Translators.Add(new TimeslotItemTranslator());
        }
        #endregion
    }
}
