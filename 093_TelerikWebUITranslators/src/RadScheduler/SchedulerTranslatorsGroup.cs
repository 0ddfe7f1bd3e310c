/*
 * Groups the scheduler translators under a green identifying color and a scheduler icon taken from
 * the project resources. When LoadLocators runs, it registers three translators: one for the
 * scheduler, one for appointments and one for table cells.
 */
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class SchedulerTranslatorsGroup : RadTranslatorGroup
    {

        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Resources.Scheduler;
            }
        }

        public override System.Drawing.Color IdentifyColor
        {
            get
            {
                return System.Drawing.Color.Green;
            }
        }

        /// <summary>
        /// Each call adds a new instance of each of the three translators to the inherited
        /// Translators collection, in this order.
        /// </summary>
        public override void LoadLocators()
        {
            this.Translators.Add(new SchedulerTranslator());
            this.Translators.Add(new AppointmentTranslator());
            this.Translators.Add(new SchedulerTableCellTranslator());
        }
    }
}
