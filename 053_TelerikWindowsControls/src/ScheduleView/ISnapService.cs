using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Moves a dragged or resized appointment's start and end to where they may fall.
    /// </summary>
    public interface ISnapService
    {
        DateTime SnapStart(SnapData snapData, DateTime timeToSnap);

        DateTime SnapEnd(SnapData snapData, DateTime timeToSnap);
    }
}
