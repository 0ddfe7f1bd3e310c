using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Gives dragged appointments as text: their subjects, one a line.
    /// </summary>
    public class DataObjectProvider : IDataObjectProvider
    {
        public virtual object GetData(string format, bool autoConvert, IEnumerable<IOccurrence> appointments)
        {
            if (format != typeof(string).FullName)
            {
                return null;
            }

            var subjects = appointments.Select(a => a.GetAppointment()).Where(a => a != null).Select(a => a.Subject).ToList();
            return subjects.Count == 0 ? null : string.Join(Environment.NewLine, subjects);
        }

        public virtual string[] GetFormats()
        {
            return new[] { typeof(string).FullName };
        }
    }
}
