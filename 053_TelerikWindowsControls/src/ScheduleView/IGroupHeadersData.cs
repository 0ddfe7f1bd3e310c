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
    /// The groups of the view's lowest level.
    /// </summary>
    internal interface IGroupHeadersData
    {
        IEnumerable<IGroupItemInfo> BottomLevelGroupItemInfos { get; }
    }
}
