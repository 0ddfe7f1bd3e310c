/*
 * Groups the scheduler translators under one icon and color. It maps type names in the
 * Telerik.Web.UI.Translators.RadScheduler namespace, the same namespace the descriptors' data
 * contracts use, to the full names of the wrapper types. LoadLocators registers the root
 * SchedulerTranslator along with the appointment and time slot translators that name it as their
 * parent locator.
 */
using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public class SchedulerTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Created on the first read of TypeMappings and reused after that.
        /// </summary>
        private Dictionary<string, string> mappings;

        public override Image IdentifyIcon
        {
            get { return Resources.Scheduler; }
        }

        public override Color IdentifyColor
        {
            get { return Color.Green; }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    // Each key is an old control type name, and each value is the full name of the
                    // scheduler, appointment or time slot wrapper that replaces it.
                    mappings.Add("Telerik.Web.UI.Translators.RadScheduler.RadSchedulerHtmlControl", typeof(RadScheduler).FullName);
                    mappings.Add("Telerik.Web.UI.Translators.RadScheduler.RadSchedulerAppointmentHtmlControl", typeof(SchedulerAppointment).FullName);
                    mappings.Add("Telerik.Web.UI.Translators.RadScheduler.RadSchedulerTimeSlotHtmlControl", typeof(SchedulerTimeSlot).FullName);
                }
                return mappings;
            }
        }
        public override void LoadLocators()
        {
            Translators.Add(new SchedulerTranslator());
            Translators.Add(new AppointmentTranslator());
            Translators.Add(new SchedulerTableCellTranslator());
        }
    }
}
