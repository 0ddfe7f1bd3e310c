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
    /// What the read-only rules look at: the read-only slots, the grouping and the visible range.
    /// </summary>
    public interface IReadOnlySettings
    {
        IEnumerable<Slot> ReadOnlySlots { get; }

        IEnumerable<IResourceType> GroupByResourceTypes { get; }

        IDateSpan VisibleRange { get; }
    }

    /// <summary>
    /// Decides what may be edited, dragged, resized or deleted.
    /// </summary>
    public interface IReadOnlyBehavior
    {
        bool CanSaveAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanEditAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanDragAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanResizeAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanDeleteAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanEditSlot(IReadOnlySettings readOnlySettings, Slot slot);
    }

    /// <summary>
    /// How the view is grouped.
    /// </summary>
    public interface IGroupingConfigurationSettings
    {
        IEnumerable<IResourceType> GroupByResourceTypes { get; }

        TimeSpan? DateGroupLength { get; }
    }

    /// <summary>
    /// The appointments and highlighted slots the view shows.
    /// </summary>
    public interface IDataSourceProvider
    {
        IEnumerable AppointmentsSource { get; }

        ObservableCollection<Slot> HighlightedSlots { get; }
    }

    /// <summary>
    /// The scroll position and extent of the view.
    /// </summary>
    public interface IScrollingSettings
    {
        double HorizontalOffset { get; }

        double VerticalOffset { get; }

        double VerticalLargeChange { get; }

        double ExtentHeight { get; }
    }

    /// <summary>
    /// Scrolls slots and appointments into view.
    /// </summary>
    public interface IScrollingService
    {
        void ScrollVertical(double offsetY);

        void ScrollIntoView(IOccurrence occurrence);

        void ScrollIntoView(Slot slot);

        void ScrollIntoView(Slot slot, bool scrollToStart);

        void ScrollIntoView(IOccurrence occurrence, bool scrollToStart);
    }

    /// <summary>
    /// The culture and first day of the week the view uses.
    /// </summary>
    public interface ICultureSettings
    {
        CultureInfo Culture { get; }

        DayOfWeek FirstDayOfWeek { get; }
    }

    /// <summary>
    /// The occurrences shown by the view, in view order.
    /// </summary>
    public interface IOccurrenceIterationProvider
    {
        IEnumerable<Occurrence> GetOccurrences();

        IEnumerable<Occurrence> GetOccurrencesFrom(IOccurrence start);

        IEnumerable<Occurrence> GetOccurrencesTo(IOccurrence end);

        IEnumerable<Occurrence> GetOccurrencesBetween(IOccurrence start, IOccurrence end);
    }

    /// <summary>
    /// The selected and current appointment of the view.
    /// </summary>
    public interface ISelectionAndCurrency
    {
        IOccurrence SelectedAppointment { get; set; }

        IList<IOccurrence> SelectedAppointments { get; }

        IAppointment CurrentAppointment { get; }

        AppointmentSelectionBehavior AppointmentSelectionBehavior { get; }

        IServiceProvider GetServiceProvider();

        void UpdateCurrentAppointment(IAppointment value);

        void NotifySelectionChanged(SelectionChangedEventArgs e);
    }

    /// <summary>
    /// What the selection behaviours read and change.
    /// </summary>
    internal interface ISelectionSettings
    {
        Slot SelectedSlot { get; set; }

        IOccurrence SelectedAppointment { get; set; }

        IAppointmentSelectionHelper AppointmentSelectionHelper { get; }

        SlotSelectionBehavior SlotSelectionBehavior { get; }

        SlotSelectionState GetStateForSelection(bool forceSingleSelection);
    }

    /// <summary>
    /// Keeps the selected appointments, the selected appointment and the current appointment in step.
    /// </summary>
    internal interface IAppointmentSelectionHelper
    {
        IList<IOccurrence> SelectedAppointments { get; }

        void Attach(ISelectionAndCurrency scheduleView);

        void Detach();

        void UpdateSelectionOnSelectedItemChanged();

        void UpdateSelectionOnCurrentChanged();

        bool ShouldExtendSelectionWithMouse(IOccurrence item, bool shift, bool ctrl, bool left, bool down);

        void ExtendSelectionOver(IOccurrence item, IDateSpan duration, bool shift, bool ctrl);

        IDisposable BeginChangeSelection();
    }

    /// <summary>
    /// Moves a dragged or resized appointment's start and end to where they may fall.
    /// </summary>
    public interface ISnapService
    {
        DateTime SnapStart(SnapData snapData, DateTime timeToSnap);

        DateTime SnapEnd(SnapData snapData, DateTime timeToSnap);
    }

    /// <summary>
    /// Turns a selection between two slots into the slot of a recurring series.
    /// </summary>
    public interface ISlotConvertor
    {
        Slot CreateRecurringSlot(IDateSpan from, IDateSpan to, DayOfWeek firstDayOfWeek);
    }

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

    /// <summary>
    /// The visible range of the view.
    /// </summary>
    internal interface IRangeData
    {
        DateTime VisibleRangeStart { get; }

        TimeSpan VisibleRangeDuration { get; }
    }

    /// <summary>
    /// The groups of the view's lowest level.
    /// </summary>
    internal interface IGroupHeadersData
    {
        IEnumerable<IGroupItemInfo> BottomLevelGroupItemInfos { get; }
    }

    /// <summary>
    /// What positions appointments and slots: the view's time scale, groups and layout.
    /// </summary>
    internal interface IPositioningDataSource : IRangeData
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

namespace Telerik.Windows.Controls.ScheduleView.Snapping
{
    /// <summary>
    /// Rounds the span an appointment is drawn over.
    /// </summary>
    public interface IRoundService
    {
        IDateSpan GetAppointmentDateSpan(IDateSpan occurrence);

        DateTime RoundSpanStart(DateTime occurrenceStart);

        DateTime RoundSpanEnd(DateTime occurrenceEnd);
    }
}
