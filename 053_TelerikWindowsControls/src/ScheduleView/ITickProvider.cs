using System;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Gives the ticks of the time ruler: where the tick after a given start begins.
    /// </summary>
    public interface ITickProvider
    {
        DateTime GetNextStart(TimeSpan pixelLength, DateTime currentStart);

        string GetFormatString(IFormatProvider formatInfo, string formatString, DateTime currentStart);
    }
}
