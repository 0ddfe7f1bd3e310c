using System.Collections.Generic;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Gives dragged appointments to other applications in their formats.
    /// </summary>
    public interface IDataObjectProvider
    {
        object GetData(string format, bool autoConvert, IEnumerable<IOccurrence> appointments);

        string[] GetFormats();
    }
}
