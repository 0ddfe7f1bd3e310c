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
    /// What positions appointments and slots: the view's time scale, groups and layout.
    /// </summary>
    internal interface IPositioningDataSource : IRangeData, IGroupHeadersData
    {
        TimeSpan MinorTickLength { get; }

        bool RoundAppointmentToMinorTickLength { get; }

        TimeSpan ScheduleViewDuration { get; }

        bool IsGroupedByDate { get; }

        TimeSpan DayStartTime { get; }

        TimeSpan DayEndTime { get; }

        bool SnapAppointments { get; }

        bool RoundAppointmentDurationToDay { get; }

        long EffectivePixelLengthTicks { get; }

        bool EnableSimpleReccurrenceRendering { get; }

        double MinAppointmentWidth { get; }

        double MinAppointmentHeight { get; }

        Size ScheduleViewHighlightPanelSize { get; }

        bool ShowAllDayArea { get; }

        bool IsHorizontal { get; }

        TimeZoneInfo TimeZone { get; }

        bool IsInTrimmingTimelineDaysMode { get; }

        IGroupItemInfo GetGroup(double offset);

        bool HasGroups();

        double GetGroupOffset(int index);

        double GetGroupLength(int index);

        IGroupItemInfo GetGroupByIdentifier(IGroupIdentifier groupIdentifier);

        ITimePoint GetTick(int index);

        Point SwapCoordinates(Point point);

        Point TranslateToAbsoluteCoordiates(Point point);

        Point TranslateToRelativeCoordiates(Point point);

        int GetTickIndex(long ticks);

        int GetTicksCount();

        DateTime? SnapDateToGroup(DateTime baseDateTime);

        Point TransFromPointToHighlightPanel(Point point);

        FrameworkElement GetHost();
    }
}
