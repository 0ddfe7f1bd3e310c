using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This is the base control of <see cref="T:Telerik.Windows.Controls.RadScheduleView" />,
    /// containing all logic for appointments manipulation.
    /// </summary>
    public partial class ScheduleViewBase : Control, ISupportInitialize, IGroupingConfigurationSettings, IReadOnlySettings, IDataSourceProvider, IDragDropSettings, IWeakEventListener, IOccurrenceIterationProvider, IObjectEditor<IAppointment>, IObjectEditor<Occurrence>, IObjectGenerator<IAppointment>, IDialogProvider, ISelectionAndCurrency, IScrollingSettings, IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        #region private static

        /// <summary>
        /// This is static, so the value is shared by every instance of the control in the process.
        /// </summary>
        internal static bool DefaultAllowAppointmentOverlapping { get; set; }

        #endregion private static

        #region events


        /// <summary>
        /// Occurs when the <see cref="P:Telerik.Windows.Controls.ScheduleViewBase.CurrentAppointment" /> property changes.
        /// </summary>
        public event SelectionChangedEventHandler AppointmentSelectionChanged
        {
            add
            {
                // Handlers are stored through the routed event system and not in a delegate field,
                // so they take part in event routing.
                AddHandler(AppointmentSelectionChangedEvent, value);
            }
            remove
            {
                RemoveHandler(AppointmentSelectionChangedEvent, value);
            }
        }

        #endregion events

        #region dp


        /// <summary>
        /// Gets or sets the time zone.
        /// </summary>
        /// <value>The time zone.</value>
        public TimeZoneInfo TimeZone
        {
            get
            {
                return (TimeZoneInfo)GetValue(TimeZoneProperty);
            }
            set
            {
                SetValue(TimeZoneProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the current visible date span to be refreshed when new appointments are loaded.
        /// </summary>
        /// <value>The RetainScrollPosition.</value>
        public bool RetainScrollPosition
        {
            get
            {
                return (bool)GetValue(RetainScrollPositionProperty);
            }
            set
            {
                SetValue(RetainScrollPositionProperty, value);
            }
        }

        /// <summary>
        /// See <see cref="P:Telerik.Windows.Controls.ScheduleView.ScheduleViewBase.HorizontalScrollBarVisibility" />.
        /// </summary>
        /// <value>The HorizontalScrollBarVisibility.</value>
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
            }
            set
            {
                SetValue(HorizontalScrollBarVisibilityProperty, value);
            }
        }

        /// <summary>
        /// See <see cref="P:Telerik.Windows.Controls.ScheduleView.ScheduleViewBase.VerticalScrollBarVisibility" />.
        /// </summary>
        /// <value>The VerticalScrollBarVisibility.</value>
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
            }
            set
            {
                SetValue(VerticalScrollBarVisibilityProperty, value);
            }
        }

        /// <summary>
        /// See <see cref="P:Telerik.Windows.Controls.ScheduleView.ScheduleViewBase.IsDeferredScrollingEnabled" />.
        /// </summary>
        /// <value>The IsDeferredScrollingEnabled.</value>
        public bool IsDeferredScrollingEnabled
        {
            get
            {
                return (bool)GetValue(IsDeferredScrollingEnabledProperty);
            }
            set
            {
                SetValue(IsDeferredScrollingEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template used to display the content of appointment items.
        /// </summary>
        public DataTemplate AppointmentItemContentTemplate
        {
            get
            {
                return (DataTemplate)GetValue(AppointmentItemContentTemplateProperty);
            }
            set
            {
                SetValue(AppointmentItemContentTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template selector used to choose between different content templates for appointment items.
        /// </summary>
        public ScheduleViewDataTemplateSelector AppointmentItemContentTemplateSelector
        {
            get
            {
                return (ScheduleViewDataTemplateSelector)GetValue(AppointmentItemContentTemplateSelectorProperty);
            }
            set
            {
                SetValue(AppointmentItemContentTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template used to display the content of the group headers.
        /// </summary>
        public DataTemplate GroupHeaderContentTemplate
        {
            get
            {
                return (DataTemplate)GetValue(GroupHeaderContentTemplateProperty);
            }
            set
            {
                SetValue(GroupHeaderContentTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template selector used to choose between different content templates for the group headers.
        /// </summary>
        public ScheduleViewDataTemplateSelector GroupHeaderContentTemplateSelector
        {
            get
            {
                return (ScheduleViewDataTemplateSelector)GetValue(GroupHeaderContentTemplateSelectorProperty);
            }
            set
            {
                SetValue(GroupHeaderContentTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the sytle selector used to select the style of the appointment items.
        /// </summary>
        public ScheduleViewStyleSelector AppointmentStyleSelector
        {
            get
            {
                return (ScheduleViewStyleSelector)GetValue(AppointmentStyleSelectorProperty);
            }
            set
            {
                SetValue(AppointmentStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template that will be used to display the time ruler items.
        /// </summary>
        public DataTemplate TimeRulerItemTemplate
        {
            get
            {
                return (DataTemplate)GetValue(TimeRulerItemTemplateProperty);
            }
            set
            {
                SetValue(TimeRulerItemTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template selector that will be used to display the time ruler items.
        /// </summary>
        public ScheduleViewDataTemplateSelector TimeRulerItemTemplateSelector
        {
            get
            {
                return (ScheduleViewDataTemplateSelector)GetValue(TimeRulerItemTemplateSelectorProperty);
            }
            set
            {
                SetValue(TimeRulerItemTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the sytle selector used to select the style used to style the time ruler items.
        /// </summary>
        public ScheduleViewStyleSelector TimeRulerItemStyleSelector
        {
            get
            {
                return (ScheduleViewStyleSelector)GetValue(TimeRulerItemStyleSelectorProperty);
            }
            set
            {
                SetValue(TimeRulerItemStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the sytle selector used to select the style used to style the group header items.
        /// </summary>
        public ScheduleViewStyleSelector GroupHeaderStyleSelector
        {
            get
            {
                return (ScheduleViewStyleSelector)GetValue(GroupHeaderStyleSelectorProperty);
            }
            set
            {
                SetValue(GroupHeaderStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the sytle selector used to select the style used to style the SpecialSlot items.
        /// </summary>
        public ScheduleViewStyleSelector SpecialSlotStyleSelector
        {
            get
            {
                return (ScheduleViewStyleSelector)GetValue(SpecialSlotStyleSelectorProperty);
            }
            set
            {
                SetValue(SpecialSlotStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// See <see cref="P:Telerik.Windows.Controls.ScheduleView.ScheduleViewBase.SchedulerDialogHostStyle" />.
        /// </summary>
        /// <value>The SchedulerDialogHostStyle.</value>
        public Style SchedulerDialogHostStyle
        {
            get
            {
                return (Style)GetValue(SchedulerDialogHostStyleProperty);
            }
            set
            {
                SetValue(SchedulerDialogHostStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style for the edit appointment dialog.
        /// </summary>
        public Style EditAppointmentDialogStyle
        {
            get
            {
                return (Style)GetValue(EditAppointmentDialogStyleProperty);
            }
            set
            {
                SetValue(EditAppointmentDialogStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the delete appointment confirm dialog style.
        /// </summary>
        /// <value>The delete appointment confirm dialog style.</value>
        public Style DeleteAppointmentConfirmDialogStyle
        {
            get
            {
                return (Style)GetValue(DeleteAppointmentConfirmDialogStyleProperty);
            }
            set
            {
                SetValue(DeleteAppointmentConfirmDialogStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style for the choice dialog for recurring appointments.
        /// </summary>
        public Style RecurrenceChoiceDialogStyle
        {
            get
            {
                return (Style)GetValue(RecurrenceChoiceDialogStyleProperty);
            }
            set
            {
                SetValue(RecurrenceChoiceDialogStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style for the choice dialog for delete of recurring appointments.
        /// </summary>
        public Style RecurrenceChoiceDeleteDialogStyle
        {
            get
            {
                return (Style)GetValue(RecurrenceChoiceDeleteDialogStyleProperty);
            }
            set
            {
                SetValue(RecurrenceChoiceDeleteDialogStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style for the choice dialog for resizing of recurring appointments.
        /// </summary>
        public Style RecurrenceChoiceResizeDialogStyle
        {
            get
            {
                return (Style)GetValue(RecurrenceChoiceResizeDialogStyleProperty);
            }
            set
            {
                SetValue(RecurrenceChoiceResizeDialogStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style for the choice dialog for DragDrop of recurring appointments.
        /// </summary>
        public Style RecurrenceChoiceDragDropDialogStyle
        {
            get
            {
                return (Style)GetValue(RecurrenceChoiceDragDropDialogStyleProperty);
            }
            set
            {
                SetValue(RecurrenceChoiceDragDropDialogStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the edit recurrence dialog style.
        /// </summary>
        /// <value>The edit recurrence dialog style.</value>
        public Style EditRecurrenceDialogStyle
        {
            get
            {
                return (Style)GetValue(EditRecurrenceDialogStyleProperty);
            }
            set
            {
                SetValue(EditRecurrenceDialogStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the DragDrop highlight style.
        /// </summary>
        /// <value>The DragDrop highlight style.</value>
        public Style DragDropHighlightStyle
        {
            get
            {
                return (Style)GetValue(DragDropHighlightStyleProperty);
            }
            set
            {
                SetValue(DragDropHighlightStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the resize highlight style.
        /// </summary>
        /// <value>The resize highlight style.</value>
        public Style ResizeHighlightStyle
        {
            get
            {
                return (Style)GetValue(ResizeHighlightStyleProperty);
            }
            set
            {
                SetValue(ResizeHighlightStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the mouseover highlight style.
        /// </summary>
        /// <value>The mouseover highlight style.</value>
        public Style MouseOverHighlightStyle
        {
            get
            {
                return (Style)GetValue(MouseOverHighlightStyleProperty);
            }
            set
            {
                SetValue(MouseOverHighlightStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selection highlight style.
        /// </summary>
        /// <value>The selection highlight style.</value>
        public Style SelectionHighlightStyle
        {
            get
            {
                return (Style)GetValue(SelectionHighlightStyleProperty);
            }
            set
            {
                SetValue(SelectionHighlightStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style that will be applied to current time indicator.
        /// </summary>
        public Style CurrentTimeIndicatorStyle
        {
            get
            {
                return (Style)GetValue(CurrentTimeIndicatorStyleProperty);
            }
            set
            {
                SetValue(CurrentTimeIndicatorStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style that will be applied to current time indicator for appointments area.
        /// </summary>
        public Style CurrentTimeIndicatorAppointmentsAreaStyle
        {
            get
            {
                return (Style)GetValue(CurrentTimeIndicatorAppointmentsAreaStyleProperty);
            }
            set
            {
                SetValue(CurrentTimeIndicatorAppointmentsAreaStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the amount that the horizontal scroll bar changes when the scroll bar itself is clicked.
        /// </summary>
        public double HorizontalSmallChange
        {
            get
            {
                return (double)GetValue(HorizontalSmallChangeProperty);
            }
            set
            {
                SetValue(HorizontalSmallChangeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the amount that the horizontal scroll bar changes when the scroll bar receives large changes (for example, when the area beside the scroll box is clicked).
        /// </summary>
        public double HorizontalLargeChange
        {
            get
            {
                return (double)GetValue(HorizontalLargeChangeProperty);
            }
            set
            {
                SetValue(HorizontalLargeChangeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the amount that the vertical scroll bar changes when the scroll bar itself is clicked.
        /// </summary>
        public double VerticalSmallChange
        {
            get
            {
                return (double)GetValue(VerticalSmallChangeProperty);
            }
            set
            {
                SetValue(VerticalSmallChangeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the amount that the vertical scroll bar changes when the scroll bar receives large changes (for example, when the area above or below the scroll box is clicked).
        /// </summary>
        public double VerticalLargeChange
        {
            get
            {
                return (double)GetValue(VerticalLargeChangeProperty);
            }
            set
            {
                SetValue(VerticalLargeChangeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the number of pixels the content is scrolled horizontally.
        /// </summary>
        public double HorizontalOffset
        {
            get
            {
                return (double)GetValue(HorizontalOffsetProperty);
            }
            set
            {
                SetValue(HorizontalOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the number of pixels the content is scrolled vertically.
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                return (double)GetValue(VerticalOffsetProperty);
            }

            set
            {
                SetValue(VerticalOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the identifier of the first visible group.
        /// </summary>
        public IGroupIdentifier FirstVisibleGroup
        {
            get
            {
                return (IGroupIdentifier)GetValue(FirstVisibleGroupProperty);
            }

            set
            {
                SetValue(FirstVisibleGroupProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the first visible time.
        /// </summary>
        public TimeSpan FirstVisibleTime
        {
            get
            {
                return (TimeSpan)GetValue(FirstVisibleTimeProperty);
            }
            set
            {
                SetValue(FirstVisibleTimeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the height of the scrolling viewport.
        /// </summary>
        public double ViewportHeight
        {
            get
            {
                return (double)GetValue(ViewportHeightProperty);
            }
            set
            {
                SetValue(ViewportHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the scrolling viewport.
        /// </summary>
        public double ViewportWidth
        {
            get
            {
                return (double)GetValue(ViewportWidthProperty);
            }
            set
            {
                SetValue(ViewportWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether a horizontal scroll bar is visible.
        /// </summary>
        public Visibility ComputedHorizontalScrollBarVisibility
        {
            get
            {
                return (Visibility)GetValue(ComputedHorizontalScrollBarVisibilityProperty);
            }
            // The setter is private and writes through the property key, so callers outside the
            // class cannot change the computed visibility.
            private set
            {
                SetValue(ComputedHorizontalScrollBarVisibilityPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether a vertical scroll bar is visible.
        /// </summary>
        public Visibility ComputedVerticalScrollBarVisibility
        {
            get
            {
                return (Visibility)GetValue(ComputedVerticalScrollBarVisibilityProperty);
            }
            // The setter is private and uses the read-only key, so only this class can set it.
            private set
            {
                SetValue(ComputedVerticalScrollBarVisibilityPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the height of the scrolling content.
        /// </summary>
        public double ExtentHeight
        {
            get
            {
                return (double)this.GetValue(ExtentHeightProperty);
            }

            set
            {
                this.SetValue(ExtentHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the scrolling content.
        /// </summary>
        public double ExtentWidth
        {
            get
            {
                return (double)this.GetValue(ExtentWidthProperty);
            }

            set
            {
                this.SetValue(ExtentWidthProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the date of the current <see cref="T:System.DateTime" />. All time and date time related components navigate to this date.
        /// </summary>
        public DateTime CurrentDate
        {
            get
            {
                return (DateTime)this.GetValue(CurrentDateProperty);
            }
            set
            {
                this.SetValue(CurrentDateProperty, value);
            }
        }

        /// <summary>
        /// Gets the visible range.
        /// </summary>
        public IDateSpan VisibleRange
        {
            get
            {
                return (IDateSpan)this.GetValue(VisibleRangeProperty);
            }
            // The visible range is read-only to callers and can change only through the property
            // key.
            private set
            {
                this.SetValue(VisibleRangePropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the first day of the week.
        /// </summary>
        /// <value>The first day of the week.</value>
        public DayOfWeek? FirstDayOfWeek
        {
            get
            {
                return (DayOfWeek?)this.GetValue(FirstDayOfWeekProperty);
            }
            set
            {
                SetValue(FirstDayOfWeekProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets if the appointments will snap to the loaded slots.
        /// </summary>
        /// <value>If set to true that appointments when start or end in the middle of an existing slot they will be clipped to the borders of the slot.</value>
        public bool SnapAppointments
        {
            get { return (bool)this.GetValue(SnapAppointmentsProperty); }
            set { this.SetValue(SnapAppointmentsProperty, value); }
        }


        /// <summary>
        /// Should we use the snapshot (non-live) drag cue to represent the Appointment items during resize and dragdrop operations
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseSnapshotDragCue
        {
            get { return (bool)this.GetValue(UseSnapshotDragCueProperty); }
            set { this.SetValue(UseSnapshotDragCueProperty, value); }
        }


        /// <summary>
        /// Gets or sets the appointments source.
        /// </summary>
        public IEnumerable AppointmentsSource
        {
            get { return (IEnumerable)this.GetValue(AppointmentsSourceProperty); }
            set { this.SetValue(AppointmentsSourceProperty, value); }
        }


        /// <summary>
        /// Gets or sets the categories source.
        /// </summary>
        public IEnumerable CategoriesSource
        {
            get { return (IEnumerable)this.GetValue(CategoriesSourceProperty); }
            set { this.SetValue(CategoriesSourceProperty, value); }
        }


        /// <summary>
        /// Gets or sets the time markers source.
        /// </summary>
        public IEnumerable TimeMarkersSource
        {
            get { return (IEnumerable)this.GetValue(TimeMarkersSourceProperty); }
            set { this.SetValue(TimeMarkersSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the resource types source.
        /// </summary>
        public IEnumerable ResourceTypesSource
        {
            get { return (IEnumerable)this.GetValue(ResourceTypesSourceProperty); }
            set { this.SetValue(ResourceTypesSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the time zones source.
        /// </summary>
        public IEnumerable TimeZonesSource
        {
            get { return (IEnumerable)this.GetValue(TimeZonesSourceProperty); }
            set { this.SetValue(TimeZonesSourceProperty, value); }
        }


        /// <summary>
        /// Gets the actual group descriptions which should group the Appointments (dates and resources).
        /// It is empty when none of the ResourceTypes and timeline groups by resource are defined.
        /// </summary>
        public IEnumerable<GroupDescription> GroupDescriptionsSource
        {
            get { return (IEnumerable<GroupDescription>)this.GetValue(GroupDescriptionsSourceProperty); }
            set { this.SetValue(GroupDescriptionsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets if simple reccurrence rendering should be used.
        /// <remarks>It is applied only outside the month view and when grouped by date.</remarks></summary>
        /// <value>The EnableSimpleReccurrenceRendering.</value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EnableSimpleReccurrenceRendering
		{
		    get
		    {
		        // Simple recurrence rendering is reported as on only when three conditions hold
		        // together: the view is not a month view, the stored flag is set, and grouping is
		        // by date. Setting the flag to true therefore does not mean this getter returns
		        // true.
		        return !this.IsInMonthView && this.enableSimpleReccurrenceRendering && this.IsGroupedByDate;
		    }
		    set
		    {
		        // The early return skips both the overlapping change and the recalculation when
		        // the value is unchanged, so repeated assignments of the same value cost nothing.
		        if (this.enableSimpleReccurrenceRendering != value)
		        {
		            this.enableSimpleReccurrenceRendering = value;
		            // Turning simple rendering on forces appointment overlapping on. Turning it
		            // off leaves overlapping as it is, so a later false does not restore the
		            // earlier overlapping value.
		            if (value)
		            {
		                this.AllowAppointmentOverlapping = true;
		            }
		            // The layout calculations are invalidated after both the flag and the
		            // overlapping value have been updated, so the next pass sees the final state
		            // of both.
		            this.InvalidateCalculations();
		        }
		    }
		}

        /// <summary>
        /// Gets or sets the command that is invoked when the visible range is changed.
        /// </summary>
        [TypeConverter(typeof(CommandConverter))]
        public ICommand VisibleRangeChangedCommand
        {
            get
            {
                return (ICommand)this.GetValue(ScheduleViewBase.VisibleRangeChangedCommandProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.VisibleRangeChangedCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visible range changed command parameter.
        /// </summary>
        /// <value>The visible range changed command parameter.</value>
        public object VisibleRangeChangedCommandParameter
        {
            get
            {
                return this.GetValue(ScheduleViewBase.VisibleRangeChangedCommandParameterProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.VisibleRangeChangedCommandParameterProperty, value);
            }
        }

        /// <summary>
        /// Gets the number of ticks per pixel.
        /// </summary>
        /// <value>The number of ticks per pixel.</value>
        public long EffectiveTicksPerPixel { get; private set; }

        /// <summary>
        /// Gets or sets the drag visual template, applied to the drag visual element.
        /// </summary>
        /// <value>The drag visual template.</value>
        public DataTemplate DragVisualTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ScheduleViewBase.DragVisualTemplateProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.DragVisualTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the drag visual style, applied to the drag visual element.
        /// </summary>
        /// <value>The drag visual style.</value>
        public Style DragVisualStyle
        {
            get
            {
                return (Style)this.GetValue(ScheduleViewBase.DragVisualStyleProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.DragVisualStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use cursors on drag. If set to True, then default cursors will be used. Otherwise, the cursor visual element will be visible.
        /// </summary>
        /// <value>The use default cursors on drag.</value>
        public bool UseDefaultCursorsOnDrag
        {
            get
            {
                return (bool)this.GetValue(ScheduleViewBase.UseDefaultCursorsOnDragProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.UseDefaultCursorsOnDragProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the scheduler dialog host factory.
        /// </summary>
        /// <value>The scheduler dialog host factory.</value>
        public IScheduleViewDialogHostFactory SchedulerDialogHostFactory
        {
            get
            {
                return (IScheduleViewDialogHostFactory)this.GetValue(ScheduleViewBase.SchedulerDialogHostFactoryProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.SchedulerDialogHostFactoryProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the minimum height of the appointments.
        /// </summary>
        /// <value>The minimum height of the appointments.</value>
        public double MinAppointmentHeight
        {
            get
            {
                return (double)this.GetValue(ScheduleViewBase.MinAppointmentHeightProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.MinAppointmentHeightProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the minimum width of the appointments.
        /// </summary>
        /// <value>The minimum width of the appointments.</value>
        public double MinAppointmentWidth
        {
            get
            {
                return (double)this.GetValue(ScheduleViewBase.MinAppointmentWidthProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.MinAppointmentWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum height/width of the time ruler items.
        /// </summary>
        /// <value>The minimum time ruler extent.</value>
        public double MinTimeRulerExtent
        {
            get
            {
                return (double)this.GetValue(ScheduleViewBase.MinTimeRulerExtentProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.MinTimeRulerExtentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum height/width of the time ruler items.
        /// </summary>
        /// <value>The maximum time ruler extent.</value>
        public double MaxTimeRulerExtent
        {
            get
            {
                return (double)this.GetValue(ScheduleViewBase.MaxTimeRulerExtentProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.MaxTimeRulerExtentProperty, value);
            }
        }

		/// <summary>
		/// Gets the current appointment.
		/// </summary>
		/// <value>The current appointment.</value>
		public IAppointment CurrentAppointment
		{
			get
			{
				return (IAppointment)this.GetValue(ScheduleViewBase.CurrentAppointmentProperty);
			}
			// The current appointment can only be changed inside this class, through the read-only
			// key.
			private set
			{
				this.SetValue(ScheduleViewBase.CurrentAppointmentPropertyKey, value);
			}
		}

        /// <summary>
        /// Gets or sets the modifier key that must be pressed when selecting an appointment occurrence
        /// in order to select the whole series.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ModifierKeys RecurringSelectionModifier
        {
            get
            {
                return (ModifierKeys)this.GetValue(ScheduleViewBase.RecurringSelectionModifierProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.RecurringSelectionModifierProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the appointment tooltip template that is displayed when the mouse is hovering over an appointment item.
        /// </summary>
        /// <value>The tooltip template.</value>
        public DataTemplate ToolTipTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ScheduleViewBase.ToolTipTemplateProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.ToolTipTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the appointment tooltip style that is displayed when the mouse is hovering over an appointment item.
        /// </summary>
        /// <value>The tooltip style.</value>
        public Style ToolTipStyle
        {
            get
            {
                return (Style)this.GetValue(ScheduleViewBase.ToolTipStyleProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.ToolTipStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets a pixel length of the time pane.
        /// </summary>
        /// <value>The pixel length.</value>
        public TimeSpan EffectivePixelLength
        {
            get
            {
                return (TimeSpan)this.GetValue(ScheduleViewBase.EffectivePixelLengthProperty);
            }
            // The setter is private and writes through the read-only key, so the value is
            // calculated and cannot be assigned from outside.
            private set
            {
                this.SetValue(ScheduleViewBase.EffectivePixelLengthPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the orientation of the ScheduleView.
        /// </summary>
        public Orientation EffectiveOrientation
        {
            get
            {
                return (Orientation)this.GetValue(ScheduleViewBase.EffectiveOrientationProperty);
            }
            // The orientation is calculated inside the class and exposed read-only through its
            // property key.
            private set
            {
                this.SetValue(ScheduleViewBase.EffectiveOrientationPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the active view definition.
        /// </summary>
        public ViewDefinitionBase ActiveViewDefinition
        {
            get
            {
                return (ViewDefinitionBase)this.GetValue(ScheduleViewBase.ActiveViewDefinitionProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.ActiveViewDefinitionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected appointment.
        /// </summary>
        public IOccurrence SelectedAppointment
        {
            get
            {
                return (IOccurrence)this.GetValue(ScheduleViewBase.SelectedAppointmentProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.SelectedAppointmentProperty, value);
            }
        }

        /// <summary>
        /// Gets the appointments that are currently selected.
        /// </summary>
        public IList<IOccurrence> SelectedAppointments { get; private set; }

        /// <summary>
        /// Gets or sets the selected slot.
        /// </summary>
        public Slot SelectedSlot
        {
            get
            {
                return (Slot)this.GetValue(ScheduleViewBase.SelectedSlotProperty);
            }
            set
            {
                this.SetValue(ScheduleViewBase.SelectedSlotProperty, value);
            }
        }

        /// <summary>
        /// Gets the slot beneath the mouse cursor.
        /// </summary>
        /// <value>The mouse over slot.</value>
        public Slot MouseOverSlot
        {
            get
            {
                return (Slot)GetValue(ScheduleViewBase.MouseOverSlotProperty);
            }
            // Code in the same assembly sets this value through the read-only key, and it is
            // read-only to other callers.
            internal set
            {
                this.SetValue(ScheduleViewBase.MouseOverSlotPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets how the Scrolling is performed.
        /// </summary>
        public NavigationBehavior NavigationBehavior
        {
            get { return (NavigationBehavior)this.GetValue(ScheduleViewBase.NavigationBehaviorProperty); }
            set { this.SetValue(ScheduleViewBase.NavigationBehaviorProperty, value); }
        }

        /// <summary>
        /// Gets the highlighted slots.
        /// </summary>
        public ObservableCollection<Slot> HighlightedSlots
        {
            get
            {
                // The same collection instance is returned on every read. Callers change its
                // contents and never replace it.
                return this.highlightedSlots;
            }
        }

        /// <summary>
        /// Gets or sets the special slots source.
        /// </summary>
        /// <value>The special slots source.</value>
        public IEnumerable<Slot> SpecialSlotsSource
        {
            get { return (IEnumerable<Slot>)this.GetValue(ScheduleViewBase.SpecialSlotsSourceProperty); }
            set { this.SetValue(ScheduleViewBase.SpecialSlotsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the length of the TimeRuler.
        /// </summary>
        public double TimeRulerLength
        {
            get
            {
                return (double)GetValue(TimeRulerLengthProperty);
            }
            // Only code in the same assembly can set the ruler length, through the read-only key.
            internal set
            {
                SetValue(TimeRulerLengthPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the length of the headers.
        /// </summary>
        public double HeadersLength
        {
            get
            {
                return (double)GetValue(HeadersLengthProperty);
            }
            // Derived classes and code in the same assembly can set this value, through the
            // read-only key.
            protected internal set
            {
                SetValue(HeadersLengthPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the DragDrop functionality of ScheduleView is enalbed and in what direction.
        /// </summary>
        public ScheduleViewDragDropBehavior DragDropBehavior
        {
            get
            {
                return (ScheduleViewDragDropBehavior)GetValue(ScheduleViewBase.DragDropBehaviorProperty);
            }
            set
            {
                SetValue(ScheduleViewBase.DragDropBehaviorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data object provider.
        /// </summary>
        /// <value>The data object provider.</value>
        public IDataObjectProvider DataObjectProvider
        {
            get
            {
                return (IDataObjectProvider)GetValue(ScheduleViewBase.DataObjectProviderProperty);
            }
            set
            {
                SetValue(ScheduleViewBase.DataObjectProviderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets rules for selecting appoints in ScheduleView 
        /// </summary>
        public AppointmentSelectionBehavior AppointmentSelectionBehavior
        {
            get
            {
                return (AppointmentSelectionBehavior)GetValue(ScheduleViewBase.AppointmentSelectionBehaviorProperty);
            }
            set
            {
                SetValue(ScheduleViewBase.AppointmentSelectionBehaviorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets rules for selecting slots in the ScheduleView.
        /// </summary>
        public SlotSelectionBehavior SlotSelectionBehavior
        {
            get
            {
                return (SlotSelectionBehavior)GetValue(ScheduleViewBase.SlotSelectionBehaviorProperty);
            }
            set
            {
                SetValue(ScheduleViewBase.SlotSelectionBehaviorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SnapBehavior.
        /// </summary>
        public SnapBehavior SnapBehavior
        {
            get
            {
                return (SnapBehavior)GetValue(ScheduleViewBase.SnapBehaviorProperty);
            }
            set
            {
                SetValue(ScheduleViewBase.SnapBehaviorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets object that defines the ReadOnly settings of <see cref="T:Telerik.Windows.Controls.RadScheduleView" />
        /// </summary>
        public IReadOnlyBehavior ReadOnlyBehavior
        {
            get
            {
                return (IReadOnlyBehavior)GetValue(ScheduleViewBase.ReadOnlyBehaviorProperty);
            }
            set
            {
                SetValue(ScheduleViewBase.ReadOnlyBehaviorProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets whether the CurrentTimeIndicator item should be displayed.
        /// </summary>
        /// <value>The ShowCurrentTimeIndicator value.</value>
        public bool ShowCurrentTimeIndicator
        {
            get { return (bool)this.GetValue(ScheduleViewBase.ShowCurrentTimeProperty); }
            set { this.SetValue(ScheduleViewBase.ShowCurrentTimeProperty, value); }
        }


        /// <summary>
        /// Gets or sets the location of CurrentTimeIndicator items from TimeRuler.
        /// </summary>
        /// <value>The CurrentTimeIndicatorLocation value.</value>
        public CurrentTimeIndicatorLocation CurrentTimeIndicatorLocation
        {
            get { return (CurrentTimeIndicatorLocation)this.GetValue(ScheduleViewBase.CurrentTimeIndicatorLocationProperty); }
            set { this.SetValue(ScheduleViewBase.CurrentTimeIndicatorLocationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the scroll step.
        /// </summary>
        /// <value>The scroll step.</value>
        public double ScrollStep
        {
            get
            {
                return (double)GetValue(ScrollStepProperty);
            }
            set
            {
                SetValue(ScrollStepProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the scroll area padding.
        /// </summary>
        /// <value>The scroll area padding.</value>
        public Thickness ScrollAreaPadding
        {
            get
            {
                return (Thickness)GetValue(ScrollAreaPaddingProperty);
            }
            set
            {
                SetValue(ScrollAreaPaddingProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets whether the delete button on appointment items should be visible.
        /// </summary>
        /// <value>The ShowAppointmentDeleteButton value.</value>
        public bool ShowAppointmentDeleteButton
        {
            get { return (bool)this.GetValue(ScheduleViewBase.ShowAppointmentDeleteButtonProperty); }
            set { this.SetValue(ScheduleViewBase.ShowAppointmentDeleteButtonProperty, value); }
        }

        #endregion dp

        #region IGroupingConfigurationSettings Members


        /// <summary>
        /// Gets the collection containing arbitrary <see cref="T:Telerik.Windows.Controls.ScheduleView.IResourceType" /> objects.
        /// </summary>
        public IEnumerable<IResourceType> GroupByResourceTypes
        {
            get
            {
                // The sequence is recomputed on every read and is not cached in this property.
                return this.GetGroupByResourceTypes();
            }
        }

        /// <summary>
        /// Gets the length of a group.
        /// </summary>
        /// <value>The length of a group.</value>
        TimeSpan? IGroupingConfigurationSettings.DateGroupLength
        {
            get
            {
                // When grouping is not by date there is no date group length, so null is returned
                // instead of a duration.
                if (!this.IsGroupedByDate)
                {
                    return null;
                }
                // When grouping is by date, one date group spans the whole duration held in the
                // positioning data.
                return new TimeSpan?(this.PositioningData.ScheduleViewDuration);
            }

        }

        #endregion

        #region IReadOnlySettings Members

        /// <summary>
        /// Gets the slots that are read-only.
        /// </summary>
        IEnumerable<Slot> IReadOnlySettings.ReadOnlySlots
        {
            get
            {
                // The read-only slots are recomputed on every access.
                return this.GetReadOnlySlots();
            }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Gets the collection of the ActualGroupDescriptions.
        /// </summary>
        internal IEnumerable<GroupDescription> ActualGroupDescriptions
        {
            get
            {
                // The group descriptions are recomputed on each read.
                return this.GetGroupDescriptions();
            }
        }

        internal ViewDefinitionBase ActiveViewDefinitionInternal
        {
            // This returns the cached definition, which may differ from the ActiveViewDefinition
            // dependency property until the cache is refreshed.
            get { return activeViewDefinitionCached; }
        }

        internal PositioningData PositioningData { get; private set; }

        internal PositioningHelper PositioningHelper { get; private set; }

        internal DragDropHelper DragDropHelper { get; private set; }

        /// <summary>
        /// This is kept apart from the HeadersLength dependency property and can be set freely
        /// inside the assembly.
        /// </summary>
        internal double HeadersLengthInternal { get; set; }

        /// <summary>
        /// This is a separate plain property from EffectivePixelLength, which is a dependency
        /// property, so the two can hold different values.
        /// </summary>
        internal TimeSpan EffectivePixelLengthInternal { get; private set; }

        internal Size AvailableSize { get; private set; }

        internal Helpers.ReadOnlyHelper ReadOnlyHelper { get; private set; }

        internal AppointmentsPanel AppointmentsPanel
        {
            get
            {
                return this.appointmentsPanel;
            }
        }

        /// <summary>
        /// This is backed by a dependency property but is not public.
        /// </summary>
        internal LargeScaleMode LargeScaleMode
        {
            get
            {
                return (LargeScaleMode)this.GetValue(LargeScaleModeProperty);
            }
            set
            {
                this.SetValue(LargeScaleModeProperty, value);
            }
        }

        /// <summary>
        /// This is a plain flag that raises no change notification, so code that depends on it does
        /// not refresh by itself when it changes.
        /// </summary>
        internal bool IsGroupedByDate { get; set; }

        /// <summary>
        /// This is internal, but the simple recurrence setter can force it to true.
        /// </summary>
        internal bool AllowAppointmentOverlapping
        {
            get
            {
                return (bool)this.GetValue(AllowAppointmentOverlappingProperty);
            }
            set
            {
                this.SetValue(AllowAppointmentOverlappingProperty, value);
            }
        }

        internal bool IsGrouping
        {
            // This reflects only whether the data connection currently has groups. It is not a
            // stored flag.
            get { return this.DataConnection.HaveGroups; }
        }

        internal TimeRulerPanel TimeRulerPanel { get; set; }

        internal ScheduleViewBase.TimeRulerHelper Helper
        {
            get
            {
                return this.timeRulerHelper;
            }
        }

        internal HighlightPanel ScheduleViewHighlightPanel
        {
            get
            {
                return this.highlightPanel;
            }
        }

        internal TimeRulerLinesPanel ScheduleViewTimeRulerLinesPanel
        {
            get
            {
                return this.timeRulerLinesPanel;
            }
        }

        internal DisplayData<AppointmentItem> DisplayData { get; private set; }
        internal DisplayData<GroupHeader> GroupHeaderDisplayData { get; private set; }
        internal DisplayData<TimeRulerPanel> TickPanelDisplayData { get; private set; }

        internal Size PanelAvailableSize { get; set; }
        internal Size PanelDesiredSize { get; set; }

        internal List<GroupHeader> Children
        {
            get
            {
                return this.children;
            }
        }

        internal bool RoundAppointmentDurationToDay { get; set; }

        internal double CalculatedMinLength { get; private set; }

        internal double CalculatedAllDayAreaLength
        {
            get
            {
                // The all-day area takes no length when it is hidden, whatever the intersection
                // count is.
                if (!this.PositioningHelper.ShowAllDayArea)
                {
                    return 0d;
                }
                // The length is one minimum appointment extent for each intersected appointment,
                // measured along the axis the all-day items stack on. A horizontal layout uses
                // width and a vertical one uses height. For example, 3 intersected appointments
                // with MinAppointmentHeight 20 in a vertical layout give 60.
                return this.MaxIntersectedAppointmentsCount * (this.IsHorizontal() ? this.MinAppointmentWidth : this.MinAppointmentHeight);
            }
        }

        internal bool StretchGroupHeaders { get; set; }

        /// <summary>
        /// This combines the stored overlapping value with the month view check.
        /// </summary>
        internal bool AppointmentOverlappingActualValue
        {
            get
            {
                // Overlapping is ignored in the month view whatever the stored property says. Code
                // that lays out appointments should read this value and not
                // AllowAppointmentOverlapping directly.
                return !this.IsInMonthView && this.AllowAppointmentOverlapping;
            }
        }

        /// <summary>
        /// This is the effective stretching value. The stored field is only one of its inputs.
        /// </summary>
        internal bool StretchAppointments
        {
            get
            {
                // For a timeline view, stretching requires both the control's own flag and the
                // timeline definition's StretchAppointments to be true, so either one can turn it
                // off. Any other view definition uses only the control's flag.
                if (this.ActiveViewDefinitionInternal as TimelineViewDefinition != null)
                {
                    return this.stretchAppointments && (this.ActiveViewDefinitionInternal as TimelineViewDefinition).StretchAppointments;
                }
                return this.stretchAppointments;
            }
            set
            {
                // This stores the control-level flag only. The getter may still return false when
                // the active timeline definition disables stretching.
                this.stretchAppointments = value;
            }
        }

        internal CultureInfo Culture { get; set; }

        #endregion
    }
}
