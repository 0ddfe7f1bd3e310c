using System;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The kind of a time ruler tick.
    /// </summary>
    public enum TickType
    {
        Minor,
        Major
    }
}
