using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A move between slots, groups or appointments by keyboard.
    /// </summary>
    public enum NavigationDirection
    {
        Left,
        Up,
        Right,
        Down,
        Next,
        Previous,
        PageUp,
        PageDown,
        First,
        Last
    }
}
