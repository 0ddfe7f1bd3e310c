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
    /// The slots of the view: all of them, those of a group, those at a time.
    /// </summary>
    internal interface ISlotIterationService
    {
        IEnumerable<Slot> GetSlots();

        IEnumerable<Slot> GetSlots(TimeZoneInfo timeZone);

        IEnumerable<Slot> GetSlotsInGroup(Slot slot);

        IEnumerable<Slot> GetSlotsInGroup(IGroupIdentifier group);

        IEnumerable<Slot> GetSlotsAtTime(Slot slot);
    }
}
