/*
 * Connects appointment items and one drop target to DragDropManager events, and turns those events
 * into calls on the schedule view's drag-drop behavior for both moving and resizing appointments.
 * On drag initialize, a payload is built from the grabbed element: a resize payload when a resize
 * grip was grabbed, otherwise a drag payload (full-trust or the XBAP type) that carries the
 * selected appointments, the mouse time offset and the source resources. During drag over, the
 * payload becomes a DragDropState, destination slots are computed from the pointer and the snap
 * service, validated, and copied into the highlighted slots. On drop and on completion, the
 * behavior's Drop, Resize, DragDropCompleted or cancel methods run and the highlights are cleared.
 * Settings and services are fetched again from the host on every access, and the dragSource,
 * destinationTarget and targetedAppointment fields carry state from one event to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.DragDrop;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This is a helper class that encapsulates all logic about drag and drop used in the control.
    /// </summary>
    internal class DragDropHelper
    {
        /// <summary>
        /// The target that is located as object among the grouping headers from where the drag is started. This is the
        /// control where from the dragged data comes.
        /// </summary>
        FrameworkElement dragSource;

        /// <summary>
        /// This is the object where the drop event is being raised.
        /// </summary>
        FrameworkElement destinationTarget;

        /// <summary>
        /// This is the object that raises the drop event.
        /// </summary>
        FrameworkElement dropTarget;

        /// <summary>
        /// The host is asked for its service provider on every service lookup, so no provider or
        /// service is cached in this helper.
        /// </summary>
        IServiceProviderHost scheduleViewServiceProviderHost;
        /// <summary>
        /// Appointment under the pointer during a drag, set by the appointment item enter, leave
        /// and drop handlers. It is copied into every DragDropState built by GetDragDropState and
        /// reset to null in OnDragDropCompleted.
        /// </summary>
        IOccurrence targetedAppointment;

        /// <summary>
        /// Materialized result of the behavior's ConvertDraggedData for the object held by
        /// dataObjectWeakRef; read only while the behavior's CacheConvertedDragData is true.
        /// </summary>
        IEnumerable<IOccurrence> convertedDataCache;
        /// <summary>
        /// Weak reference to the data object the cache was built for, so the cache does not keep
        /// that object alive; once it is collected or a different object arrives, the cache is
        /// rebuilt.
        /// </summary>
        WeakReference dataObjectWeakRef;

        /// <summary>
        /// The host is stored instead of its provider, so every property below resolves services
        /// through whatever provider the host returns at that moment.
        /// </summary>
        public DragDropHelper(IServiceProviderHost serviceProvider)
        {
            this.scheduleViewServiceProviderHost = serviceProvider;
        }

        public ScheduleViewDragDropBehavior DragDropBehavior
        {
            get
            {
                // The behavior decides whether a drag or resize may start, whether a drop or
                // resize is allowed, and performs the drop, the resize and the cancel
                // notifications.
                return this.ScheduleViewServiceProvider.GetService<IDragDropSettings>().DragDropBehavior;
            }
        }

        public IEnumerable DragSourceData
        {
            get
            {
                // This view's appointments; passed into every payload and resize state, and
                // searched by IsResizeOverTheSameScheduleView.
                return this.ScheduleViewServiceProvider.GetService<IDataSourceProvider>().AppointmentsSource;
            }
        }

        /// <summary>
        /// Gets the currently highlighted Slots.
        /// </summary>
        /// <value>The highlighted slots.</value>
        public ObservableCollection<Slot> HighlightedSlots
        {
            get
            {
                // The same collection instance is cleared and refilled by
                // UpdateHighlightedSlots(IEnumerable<Slot>), never replaced, so anything bound to
                // it stays attached.
                return this.ScheduleViewServiceProvider.GetService<IDataSourceProvider>().HighlightedSlots;
            }
        }

        public Style DragVisualStyle
        {
            get
            {
                // Applied both to the default DragVisual and to the snapshot canvas.
                return this.ScheduleViewServiceProvider.GetService<IDragDropSettings>().DragVisualStyle;
            }
        }

        public DataTemplate DragVisualTemplate
        {
            get
            {
                // Used only by the default DragVisual; the snapshot canvas has no template.
                return this.ScheduleViewServiceProvider.GetService<IDragDropSettings>().DragVisualTemplate;
            }
        }

        public bool UseDefaultCursorsOnDrag
        {
            get
            {
                // Consulted in OnGiveFeedback only for moves; over a resize grip default cursors
                // are always turned off.
                return this.ScheduleViewServiceProvider.GetService<IDragDropSettings>().UseDefaultCursorsOnDrag;
            }
        }

        internal bool UseSnapshotDragCue
        {
            get
            {
                // Selects the snapshot canvas over the default DragVisual and also changes how
                // OnDragInitialize computes the drag visual offset.
                return this.ScheduleViewServiceProvider.GetService<IDragDropSettings>().UseSnapshotDragCue;
            }
        }

        IServiceProvider ScheduleViewServiceProvider
        {
            get
            {
                // Every service lookup in this class goes through this property.
                return this.scheduleViewServiceProviderHost.GetServiceProvider();
            }
        }

        PositioningHelper PositioningHelper
        {
            get
            {
                // Maps screen points to highlight panel coordinates, times, group resources and
                // group time zones.
                return this.ScheduleViewServiceProvider.GetService<PositioningHelper>();
            }
        }

        IAppointmentSelectionHelper AppointmentSelectionHelper
        {
            get
            {
                // Its selected appointments become the dragged appointments of every new drag
                // payload.
                return this.ScheduleViewServiceProvider.GetService<IAppointmentSelectionHelper>();
            }
        }

        IDataObjectProvider DataObjectProvider
        {
            get
            {
                // Passed into each drag payload it creates.
                return this.ScheduleViewServiceProvider.GetService<IDragDropSettings>().DataObjectProvider;
            }
        }

        /// <summary>
        /// Attach the needed drag events to the item.
        /// </summary>
        /// <param name="item"></param>
        public void HookToAppointmentItemEvents(AppointmentItem item)
        {
            // AllowDrag must be set for DragInitialize to fire on the item. The enter, leave and
            // drop handlers record which appointment is being dragged over, for the
            // TargetedAppointment of the state.
            DragDropManager.SetAllowDrag(item, true);
            DragDropManager.AddDragInitializeHandler(item, this.OnDragInitialize);
            DragDropManager.AddQueryContinueDragHandler(item, this.OnContinueDrag);
            DragDropManager.AddGiveFeedbackHandler(item, this.OnGiveFeedback);
            DragDropManager.AddDragDropCompletedHandler(item, this.OnDragDropCompleted);
            DragDropManager.AddDragEnterHandler(item, this.OnAppointmentItemDragEnter);
            DragDropManager.AddDragLeaveHandler(item, this.OnAppointmentItemDragLeave);
            DragDropManager.AddDropHandler(item, this.OnAppointmentItemDrop);
        }

        /// <summary>
        /// Detach the needed drag events from the items.  
        /// </summary>
        /// <param name="item"></param>
        public void UnhookFromAppointmentItemEvents(AppointmentItem item)
        {
            // AllowDrag is cleared back to its default value rather than set to false.
            item.ClearValue(DragDropManager.AllowDragProperty);
            DragDropManager.RemoveDragInitializeHandler(item, this.OnDragInitialize);
            DragDropManager.RemoveQueryContinueDragHandler(item, this.OnContinueDrag);
            DragDropManager.RemoveGiveFeedbackHandler(item, this.OnGiveFeedback);
            DragDropManager.RemoveDragDropCompletedHandler(item, this.OnDragDropCompleted);
        }

        /// <summary>
        /// Attaches the needed drag events to the items.
        /// </summary>
        /// <param name="target">The target.</param>
        public void HookDropEvents(FrameworkElement target)
        {
            // Only one drop target is kept: calling again replaces the field, and UnhookDropEvents
            // detaches only the last one. The same element is the coordinate reference in
            // OnDragOver and OnDrop and becomes dragSource when a drag starts.
            this.dropTarget = target;
            target.AllowDrop = true;
            DragDropManager.AddDropHandler(target, this.OnDrop);
            DragDropManager.AddDragOverHandler(target, this.OnDragOver);
            DragDropManager.AddDragLeaveHandler(target, this.OnDragLeave);
        }

        /// <summary>
        /// Unattach the needed drag events from the items.
        /// </summary>
        public void UnhookDropEvents()
        {
            // The null check lets this run before any HookDropEvents call.
            if (this.dropTarget != null)
            {
                this.dropTarget.AllowDrop = false;
                DragDropManager.RemoveDropHandler(this.dropTarget, this.OnDrop);
                DragDropManager.RemoveDragLeaveHandler(this.dropTarget, this.OnDragLeave);
                DragDropManager.RemoveDragOverHandler(this.dropTarget, this.OnDragOver);
            }
        }

        /// <summary>
        /// Checks whether the drag of an appointment can be initiated.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns><c>True</c> if the user to put the mouse over an appointment and move the mouse such that drag-and-drop is initiated.</returns>
        public bool CanBeginDrag(DragDropState state)
        {
            // When the all-day area is shown, a selection containing any all-day appointment
            // cannot be dragged. This checks the current selection, not the state's dragged
            // appointments.
            bool dragSourceIsHeaderCell = this.PositioningHelper.ShowAllDayArea && this.GetDraggedAppointments().Any(a => a.GetAppointment().IsAllDay());
            // Short-circuit order means the behavior's CanStartDrag runs only when there is at
            // least one dragged appointment and no all-day block applies.
            return 
                state.DraggedAppointments.Any() && 
                !dragSourceIsHeaderCell && 
                this.DragDropBehavior.CanStartDrag(state);
        }

        /// <summary>
        /// Checks whether the resize of an appointment can be initiated.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns><c>True</c> if the user to put the mouse over a resizing thumb of an appointment and move the mouse such that a resize is initiated.</returns>
        public bool CanBeginResize(DragDropState state)
        {
            // CanStartResize is only asked when the state has an appointment.
            if (state.Appointment != null && this.DragDropBehavior.CanStartResize(state))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// On a Telerik.Windows DragDrop, the DragInitialize event the user can cancel the Drag opertion (by setting e.Cancel to true). 
        /// This method detrmines whether the operation can continue or the DragInitialize should be cancelled.
        /// </summary>
        /// <param name="payload">The data context of the element the user puts the mouse button over.</param>
        /// <returns>True if the operation can continue.</returns>
        public bool CanBeginDragResize(IPayload payload)
        {
            // The payload's type alone decides between the resize check and the drag check.
            return this.CanBeginDragResize(payload, IsResizing(payload));
        }

        /// <summary>
        /// Creates the drag data object - basically an instance of the <see cref="ScheduleViewDragDropPayload"/> or <see cref="ScheduleViewResizePayload"/> depending on the state. This method surely needs a rework. It transforms the clikc points and allowed drag effects and at the same time executes the CanStartDrag method (needed for the current DragDropPayload). 
        /// </summary>
        /// <param name="source">The data context used.</param>
        /// <param name="startDragPoint">The start drag point.</param>
        /// <returns></returns>
        public IPayload CreatePayload(FrameworkElement source, Point startDragPoint)
        {
            // The source can be the item itself or an element in its template such as a grip, so
            // the visual parent walk finds the owning item. The appointment used is whatever the
            // occurrence editor returns from GetItemToEdit.
            var appointmentItem = (source as AppointmentItem) ?? source.GetVisualParent<AppointmentItem>();
            var dragSourceAppointment = this.ScheduleViewServiceProvider.GetService<IObjectEditor<Occurrence>>().GetItemToEdit(appointmentItem.OccurrenceInfo.Occurrence);
            
            // A resize is chosen only when the grabbed element is named as one of the two resize
            // grips.
            if (GetIsResizing(source))
            {
                return this.CreateResizePayload(dragSourceAppointment, GetIsResizingFromEnd(source));
            }
            else
            {
                // startDragPoint is relative to the item; it becomes a root point, used for the
                // time offset, and then a highlight panel point, used to find the source group
                // resources.
                var clickPoint = this.PositioningHelper.GetFrameworkElemntTransformToRoot(appointmentItem).Transform(startDragPoint);
                var highlightPanelClickPoint = this.PositioningHelper.TransFromPointToHighlightPanel(clickPoint);
                return this.CreateDragPayload(dragSourceAppointment, clickPoint, highlightPanelClickPoint);
            }
        }

        public IPayload CreateResizePayload(IOccurrence draggedAppointment, bool resizeEnd)
        {
            // LastApprovedTarget starts as a slot built from the appointment itself, so
            // CompleteResize has a target even when no drag-over position was ever approved.
            var scheduleViewDragDropPayload = new ScheduleViewResizePayload
            {
               IsResizingFromEnd = resizeEnd,
			   ResizedAppointment = draggedAppointment,
			   LastApprovedTarget = ScheduleViewBase.CreateSlotForAppointment(draggedAppointment, SlotFactory.SlotType.Resize),
            };

            return scheduleViewDragDropPayload;
        }

        public IPayload CreateDragPayload(IOccurrence draggedAppointment, Point startPoint, Point clickedPoint)
        {
            // Both branches fill the same data into different payload types; GetPayload reads back
            // the type matching the same trust mode.
            if (DragDropManager.IsFullTrust)
            {
                return CreateDragPayloadFullTrust(draggedAppointment, startPoint, clickedPoint);
            }
            else
            {
                // The payload gets this view's source data, all selected appointments and the
                // grabbed appointment.
                var dragDropPayload = new ScheduleViewXbapDragDropPayload(this.DragSourceData, this.GetDraggedAppointments(), draggedAppointment);
                ((IDragDropPayload)dragDropPayload).OffsetFromAppointment = this.GetMouseTimeOffsetForDrag(startPoint, draggedAppointment);
                ((IDragDropPayload)dragDropPayload).SourceResources = this.PositioningHelper.GetGroupResources(clickedPoint);

                dragDropPayload.DataObjectProvider = this.DataObjectProvider;

                // The state built here comes from the payload just filled, so the behavior
                // receives the full selection and its coerced result replaces DraggedAppointments.
                dragDropPayload.DraggedAppointments = this.DragDropBehavior.CoerceDraggedItems(this.GetDragDropState(dragDropPayload)).ToList();

                return dragDropPayload;
            }
        }

        public IPayload CreateDragPayload(IOccurrence draggedAppointment)
        {
            // With both points at the origin, the time offset and source resources come from the
            // point that the root origin maps to on the highlight panel, not from a pointer
            // position.
            return this.CreateDragPayload(draggedAppointment, new Point(), new Point());
        }

        /// <summary>
        /// Resize payloads produce a resize state; drag payloads and foreign data both go through
        /// GetDragDropState, which converts foreign data through the behavior.
        /// </summary>
        public DragDropState GetState(object data)
        {
            IPayload payload = GetPayload(data);

            if (payload is ScheduleViewResizePayload)
            {
                return this.GetStateForResize(payload as ScheduleViewResizePayload);
            }

            return this.GetDragDropState(data);
        }

        public DragDropState GetDragDropState(object dropDataObject)
        {
            // Uses the provider the host returns at call time.
            return this.GetDragDropState(dropDataObject, this.ScheduleViewServiceProvider);
        }

        internal static bool IsResizing(object data)
        {
            var payload = GetPayload(data);
            // True only for this control's resize payload; drag payloads, foreign data and null
            // payloads give false.
            return payload is ScheduleViewResizePayload;
        }

        internal static DragDropEffects GetDragDropEffects(bool canDrop)
        {
            // Read on each drag over, so pressing or releasing Ctrl during a drag switches between
            // Copy and Move at the next pointer move.
            if (canDrop)
            {
                if (KeyboardHelper.IsControl)
                    return DragDropEffects.Copy;
                else
                    return DragDropEffects.Move;
            }
            else
            {
                return DragDropEffects.None;
            }
        }

        internal static IPayload GetPayload(object data)
        {
            // The resize format is tried first; if absent, the drag payload type of the current
            // trust mode is tried. The result is null when the data carries neither.
            var payload = PayloadConverter.GetPayload<ScheduleViewResizePayload>(data, ScheduleViewResizePayload.PayloadFormat);
            if (payload == null)
            {
                if (DragDropManager.IsFullTrust)
                {
                    return GetPayloadFullTrust(data);
                }

                return PayloadConverter.GetPayload<ScheduleViewXbapDragDropPayload>(data, ScheduleViewXbapDragDropPayload.PayloadFormat);
            }

            return payload;
        }

        /// <summary>
        /// The flag passed in is computed by OnDragOver as true when the point lies at or to the
        /// right of and below the highlight panel origin; the slots are attached to a fresh state
        /// before validation.
        /// </summary>
        internal bool CanDropOverTargetArea(object data, ReadOnlyCollection<Slot> slots, bool isOutsideAppointmentsArea)
        {
            IPayload payload = GetPayload(data);
            DragDropState state = this.GetState(data);
            state.DestinationSlots = slots;

            if (IsResizing(data))
            {
                // The resize payload is read separately because the resize state does not expose
                // it.
                return this.CanResize(state, payload as ScheduleViewResizePayload, isOutsideAppointmentsArea);
            }

            return this.CanDrop(state, isOutsideAppointmentsArea);
        }

        /// <summary>
        /// Computes the slots for the point first and then applies the same highlight rules as the
        /// slot overload.
        /// </summary>
        internal void UpdateHighlightedSlots(object data, Point relativeDragPoint, bool canDrop)
        {
            IPayload payload = GetPayload(data);
            DragDropState state = this.GetState(data);
            var destinationSlots = this.GetDestinationSlots(state, relativeDragPoint, payload);
            this.UpdateHighlightedSlots(data, destinationSlots, canDrop);
        }

        /// <summary>
        /// For moves the highlight follows canDrop: the slots when allowed, otherwise nothing. For
        /// resizes a rejected position leaves both the highlight and LastApprovedTarget untouched,
        /// so the last valid span stays shown and is what CompleteResize applies.
        /// </summary>
        internal void UpdateHighlightedSlots(object data, ReadOnlyCollection<Slot> slots, bool canDrop)
        {
            IPayload payload = GetPayload(data);
            DragDropState state = this.GetState(data);
            state.DestinationSlots = slots;

            if (!IsResizing(data))
            {
                if (canDrop)
                {
                    this.UpdateHighlightedSlots(state.DestinationSlots);
                }
                else
                {
                    this.UpdateHighlightedSlots(Enumerable.Empty<Slot>());
                }

                return;
            }

            if (canDrop)
            {
                this.UpdateHighlightedSlots(state.DestinationSlots);
                var resizePayload = payload as ScheduleViewResizePayload;
                // A resize state carries a single slot, so the first one is the approved span.
                resizePayload.LastApprovedTarget = state.DestinationSlots.FirstOrDefault();
            }
        }

        internal IEnumerable<IOccurrence> GetDraggedAppointments()
        {
            // OnDragInitialize selects the grabbed item before the payload is created, so this
            // selection includes it.
            return this.AppointmentSelectionHelper.SelectedAppointments;
        }

        internal DragDropState GetStateForResize(ScheduleViewResizePayload resizePayload)
        {
            // Unlike the drag state, this one gets no destination source, targeted appointment or
            // slot duration here.
            DragDropState state = DragDropState.GetResizeState(this.DragSourceData, resizePayload.ResizedAppointment);
            state.ServiceProvider = this.ScheduleViewServiceProvider;
            return state;
        }

        internal Slot CreateSlotForResize(IOccurrence appointment, Point relativeDragPoint, bool isResizingFromEnd)
        {
            // The slot keeps the appointment's other data while its start, end and time zone are
            // replaced with the computed span.
            Slot resizeSlot = ScheduleViewBase.CreateSlotForAppointment(appointment, SlotFactory.SlotType.Resize);
            IDateSpan newSpan = this.GetNewAppointmentSpan(appointment, relativeDragPoint, isResizingFromEnd);
            resizeSlot.TimeZone = appointment.GetAppointment().TimeZone;
            resizeSlot.Start = newSpan.Start;
            resizeSlot.End = newSpan.End;
            return resizeSlot;
        }

        private static IPayload GetPayloadFullTrust(object data)
        {
            // Only used in full trust; in partial trust the XBAP payload type is read instead.
            return PayloadConverter.GetPayload<ScheduleViewDragDropPayload>(data, ScheduleViewDragDropPayload.PayloadFormat);
        }

        private static bool GetIsResizing(FrameworkElement sourceElement)
        {
            // Grips are recognized only by these template part names; any other element, or null,
            // means a move.
            return sourceElement != null && (sourceElement.Name == "PART_StartResizeGrip" || sourceElement.Name == "PART_EndResizeGrip");
        }

        private static bool GetIsResizingFromEnd(FrameworkElement sourceElement)
        {
            // Only the end grip counts as resizing from the end; the start grip gives false.
            return sourceElement != null && sourceElement.Name.Equals("PART_EndResizeGrip");
        }

        private bool CanBeginDragResize(IPayload payload, bool isResizing)
        {
            // The payload itself is passed as the data object, which GetPayload accepts.
            DragDropState state = this.GetState(payload);
            if (isResizing)
            {
                return this.CanBeginResize(state);
            }
            else
            {
                return this.CanBeginDrag(state);
            }
        }

        private object CreateDragVisual(IPayload payload, out double offsetLeft, out double offsetTop)
        {
            // The out values must be set on every path; they stay zero for the default visual.
            offsetLeft = 0.0d;
            offsetTop = 0.0d;

            if (DragDropManager.IsFullTrust)
            {
                return this.CreateDragVisualFullTrust(payload, out offsetLeft, out offsetTop);
            }

            // In partial trust the dragged appointments are read from the XBAP payload type.
            IEnumerable<IOccurrence> draggedAppointments = PayloadConverter
                .GetPayload<ScheduleViewXbapDragDropPayload>(payload, ScheduleViewXbapDragDropPayload.PayloadFormat)
                .DraggedAppointments;

            if (!this.UseSnapshotDragCue)
            {
                return this.CreateDefaultDragVisual(draggedAppointments);
            }

            return this.CreateSnapshotDragVisual(draggedAppointments, out offsetLeft, out offsetTop);
        }

        private object CreateDragVisualFullTrust(IPayload payload, out double offsetLeft, out double offsetTop)
        {
            offsetLeft = 0.0d;
            offsetTop = 0.0d;

            // Same choice as the partial-trust path, reading the full-trust payload type.
            IEnumerable<IOccurrence> draggedAppointments = PayloadConverter
                .GetPayload<ScheduleViewDragDropPayload>(payload, ScheduleViewDragDropPayload.PayloadFormat)
                .DraggedAppointments;

            if (!this.UseSnapshotDragCue)
            {
                return this.CreateDefaultDragVisual(draggedAppointments);
            }

            return this.CreateSnapshotDragVisual(draggedAppointments, out offsetLeft, out offsetTop);
        }

        private DragVisual CreateDefaultDragVisual(IEnumerable<IOccurrence> draggedAppointments)
        {
            // The visual lists the dragged appointments through its items source and needs no
            // offset.
            return new DragVisual
            {
                ContentTemplate = this.DragVisualTemplate,
                Style = this.DragVisualStyle,
                DraggedItemsSource = draggedAppointments
            };
        }

        private FrameworkElement CreateSnapshotDragVisual(IEnumerable<IOccurrence> draggedAppointments, out double offsetLeft, out double offsetTop)
        {
            Canvas canvas = new Canvas();
            // Gathers the rectangles currently displayed for every dragged appointment; one
            // appointment can contribute several.
            List<Rectangle> rectangles = draggedAppointments.SelectMany(a => this.ScheduleViewServiceProvider.GetService<AppointmentItemsRenderingHelper>().GetDisplayedRectangles(a)).ToList();

            // Example: lefts 120 and 300 with widths 80 and 50 give offsetLeft 120, shifted lefts
            // 0 and 180 and a canvas width of max(80, 230) = 230. The offsets are returned so
            // OnDragInitialize can keep the visual where the rectangles were.
            offsetLeft = this.GetLeft(rectangles);
            offsetTop = this.GetTop(rectangles);

            foreach (var rectangle in rectangles)
            {
                Canvas.SetTop(rectangle, Canvas.GetTop(rectangle) - offsetTop);
                Canvas.SetLeft(rectangle, Canvas.GetLeft(rectangle) - offsetLeft);
            }

            var maxWidth = rectangles.Select(v => Canvas.GetLeft(v) + v.Width).Max();
            var maxHeight = rectangles.Select(v => Canvas.GetTop(v) + v.Height).Max();

            canvas.Height = maxHeight;
            canvas.Width = maxWidth;
            canvas.Style = this.DragVisualStyle;
            canvas.Children.AddRange(rectangles);

            return canvas;
        }

        private double GetLeft(IEnumerable<Rectangle> rectangles)
        {
            // Clamped at zero: with lefts -20 and 100 the offset is 0, so rectangles starting
            // before the origin are not shifted.
            return Math.Max(0.0d, rectangles.Select(rect => Canvas.GetLeft(rect)).Min());
        }

        private double GetTop(IEnumerable<Rectangle> rectangles)
        {
            return Math.Max(0.0d, rectangles.Select(rect => Canvas.GetTop(rect)).Min());
        }

        private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            var feedbackHoverElement = e.OriginalSource as FrameworkElement;
            // Over a resize grip a resize cursor is always forced: the behavior's ResizeCursor
            // wins, otherwise GetResizeCursor chooses one.
            if (GetIsResizing(feedbackHoverElement))
            {                
                e.UseDefaultCursors = false;
                e.SetCursor(this.DragDropBehavior.ResizeCursor ?? this.GetResizeCursor(sender as AppointmentItem));     
            }
            else
            {
                e.UseDefaultCursors = this.UseDefaultCursorsOnDrag;
            }

            // Marked handled so the feedback chosen here is what is shown.
            e.Handled = true;
        }

        private Cursor GetResizeCursor(AppointmentItem item)
        {
            // When the sender is not an AppointmentItem, the cursor follows the view orientation:
            // SizeWE for horizontal, SizeNS otherwise.
            if (item != null)
            {
                return item.ResizeCursor;
            }

            if (this.PositioningHelper.IsHorizontal)
            {
                return Cursors.SizeWE;
            }

            return Cursors.SizeNS;
        }

        private void CompleteDrag(object dataObject, Point relativeDragPoint)
        {
            // The destination slots are recomputed from the drop point rather than taken from the
            // last drag over, and the behavior is asked again whether the drop is allowed.
            DragDropState state = this.GetDragDropState(dataObject);

            state.DestinationSlots = this.GetDestinationSlots(state, relativeDragPoint, GetPayload(dataObject));

            if (this.DragDropBehavior.CanDrop(state))
            {
                this.DragDropBehavior.Drop(state);
                // Highlights are cleared only after a successful drop; a refused drop reports
                // DragDropCanceled instead.
                this.FinishDrag();
            }
            else
            {
                this.DragDropBehavior.DragDropCanceled(state);
            }
        }

        /// <summary>
        /// Raised on the source item after the drag ends; Effects None means the drop was refused
        /// or cancelled, so the cancel path of the matching operation runs.
        /// </summary>
        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            // Clear the cursor here because here it is called for certain that the mouse left the source AppointmentItem=>
            // No matter what the cursor is, no override should remain as a result.
            this.UpdateCursor();
            if (e.Effects != DragDropEffects.None)
            {
                if (IsResizing(e.Data))
                {
                    this.CompleteResize(e.Data);
                }
                else
                {
                    this.DragCompleted(e.Data);
                }
            }
            else
            {
                if (IsResizing(e.Data))
                {
                    this.ResizeCanceled(e.Data);
                }
                else
                {
                    this.DragCanceled(e.Data);
                }
            }

            // Resets the per-drag state so the next drag starts with no source, destination or
            // target.
            this.dragSource = null;
            this.destinationTarget = null;
            this.targetedAppointment = null;
        }

        private void OnAppointmentItemDrop(object sender, DragEventArgs e)
        {
            // Records the appointment the data was dropped on, unless it is the dragged
            // appointment itself.
            this.SetTargetedAppointment(e, (sender as AppointmentItem).Appointment);
        }

        private void OnAppointmentItemDragEnter(object sender, DragEventArgs e)
        {
            IPayload payload = GetPayload(e.Data);
            var item = sender as AppointmentItem;
            var targetedappointment = item.Appointment;
            // Resizes never change the targeted appointment.
            if (!IsResizing(e.Data))
            {
                this.SetTargetedAppointment(e, targetedappointment);
            }
        }

        private void OnAppointmentItemDragLeave(object sender, DragEventArgs e)
        {
            // Since the DragEnter and DragLeave events are not reliable
            // on the FrameworkElement.DragX level, we need to validate the object under the cursor
            // as this is reliable so we can consider the result in the object.DragX events.
            if (!IsResizing(e.Data))
            {
                // Resizes keep the targeted appointment as it is.
                this.SetTargetedAppointment(e, null);
            }
        }

        private void SetTargetedAppointment(DragEventArgs e, IAppointment appointment)
        {
            IDragDropPayload payload = GetPayload(e.Data) as IDragDropPayload;
            // The dragged appointment is compared by reference and is never recorded as its own
            // target; for foreign data without a drag payload any appointment, or null, is
            // recorded.
            if ((payload != null && payload.DraggedAppointment != appointment) || payload == null)
            {
                this.targetedAppointment = appointment;
            }
        }

        private void UpdateCursor()
        {
            // The cursor override is cleared whatever state the resize feedback left it in.
            Mouse.OverrideCursor = null;
        }

        private void DragCompleted(object dataObject)
        {
            // No FinishDrag here: for a successful drop the highlights were already cleared in
            // CompleteDrag.
            DragDropState state = this.GetDragDropState(dataObject);
            this.DragDropBehavior.DragDropCompleted(state);
        }

        private void DragCanceled(object dataObject)
        {
            DragDropState state = this.GetDragDropState(dataObject);
            this.DragDropBehavior.DragDropCanceled(state);
            // Clears the highlights left from the last drag over.
            this.FinishDrag();
        }

        private void ResizeCanceled(object dataObject)
        {
            // GetState yields a resize state for a resize payload.
            DragDropState state = this.GetState(dataObject);
            this.DragDropBehavior.ResizeCanceled(state);

            this.FinishDrag();
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            // For resizes the highlight stays while the pointer is outside, matching the last
            // approved span.
            if (!IsResizing(e.Data))
            {
                this.UpdateHighlightedSlots(new Slot[] { });
            }
        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            // A pending edit is committed, or cancelled when the commit fails, before any drag
            // begins.
            this.EnsureNotEditing();

            // The helper's own drop target is used as the drag source; GetDragDropState reads its
            // AppointmentsSource and GetMouseTimeOffsetForDrag reads its SnapAppointments.
            this.dragSource = this.dropTarget;
            this.destinationTarget = null;

            var item = sender as AppointmentItem;
            if (item != null)
            {
                // Selecting first makes GetDraggedAppointments include the grabbed item when the
                // payload is built.
                item.EnsureSelected();
            }
            
            FrameworkElement sourceElement = e.OriginalSource as FrameworkElement;

            // An item that has no occurrence cancels the drag before any payload is created.
            var itemHasSource = (e.OriginalSource as AppointmentItem) ?? (e.OriginalSource as DependencyObject).GetVisualParent<AppointmentItem>();
            if (itemHasSource != null)
            {
                if (itemHasSource.OccurrenceInfo == null || itemHasSource.OccurrenceInfo.Occurrence == null)
                {
                    e.Cancel = true;
                    return;
                }
            }

            var payload = this.CreatePayload(sourceElement, e.RelativeStartPoint);
            // The payload is attached before the check so CanBeginDragResize works on the same
            // object the drag will carry.
            e.Data = payload;

            e.Cancel = !this.CanBeginDragResize(payload);
            if (!e.Cancel)
            {
                // All effects are allowed here; OnDragOver picks the actual effect for each
                // position.
                e.AllowedEffects = DragDropEffects.All;
                if (!IsResizing(payload))
                {
                    double offsetLeft = 0.0d;
                    double offsetTop = 0.0d;

                    // With a snapshot cue the offset is the rectangles' offset minus the grabbed
                    // element's origin on the highlight panel, e.g. offsetLeft 180 and origin X
                    // 200 give X -20; otherwise the start point relative to the element is used.
                    var renderElementTransform = this.PositioningHelper.GetFrameworkElemntTransformToRoot(e.OriginalSource as FrameworkElement);

                    var clickPoint = renderElementTransform.Transform(new Point());
                    var highlightPanelClickPoint = this.PositioningHelper.TransFromPointToHighlightPanel(clickPoint);
                    e.DragVisual = this.CreateDragVisual(payload, out offsetLeft, out offsetTop);
                    e.DragVisualOffset = this.UseSnapshotDragCue ?
                        new Point(-highlightPanelClickPoint.X + offsetLeft, -highlightPanelClickPoint.Y + offsetTop) :
                        e.RelativeStartPoint;
                }
                else
                {
                    // Resizes show no drag visual; the highlighted slots act as the preview.
                    e.DragVisual = null;
                    e.DragVisualOffset = new Point(100000, 0);                    
                }
            }
            else
            {
                // A refused drag does not keep a source.
                this.dragSource = null;
            }

            e.Handled = true;
        }

        private void OnContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Escape clears the highlights at once; the cancel notification itself arrives through
            // OnDragDropCompleted.
            if (e.EscapePressed)
            {
                this.FinishDrag();
            }
        }

        /// <summary>
        /// Offset is the time under the pointer minus the appointment start: starting at 9:00 and
        /// grabbed at 9:45 gives 45 minutes, so a drop on 14:45 places the start at 14:00. In
        /// trimming timeline days mode with snapping it is capped at the visible day length, e.g.
        /// 8:00 to 18:00 caps 12 hours at 10 hours.
        /// </summary>
        private TimeSpan GetMouseTimeOffsetForDrag(Point mouseClickPoint, IOccurrence draggedAppointment)
        {
            Point highlightPanelClickPoint = this.PositioningHelper.TransFromPointToHighlightPanel(mouseClickPoint);
            var timeOnScheduleViewUnderMouse = this.PositioningHelper.GetTimeForPoint(highlightPanelClickPoint);

            var appointmentStart = draggedAppointment.Start;
            TimeSpan offsetToMouse = timeOnScheduleViewUnderMouse - appointmentStart;

            if (this.PositioningHelper.IsInTrimmingTimelineDaysMode && (this.dragSource as ScheduleViewBase).SnapAppointments)
            {
                var visibleTimelineDuration = this.PositioningHelper.DayEndTime - this.PositioningHelper.DayStartTime;
                offsetToMouse = offsetToMouse > visibleTimelineDuration ? visibleTimelineDuration : offsetToMouse;
            }

            return offsetToMouse;
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            //Since the DragLeave event is quite unpredictable(because of the layered UI), we need to set the destinationTarget here, when the mouse button is over one.
            this.destinationTarget = sender as FrameworkElement;

            // The position relative to the drop target is taken to root coordinates and then to
            // the highlight panel, the space all slot and time lookups use.
            Point relativeDragPoint = this.PositioningHelper.GetFrameworkElemntTransformToRoot(this.dropTarget).Transform(e.GetPosition(this.dropTarget));

            Point highlightPanelDragPoint = this.PositioningHelper.TransFromPointToHighlightPanel(relativeDragPoint);
            ReadOnlyCollection<Slot> destinationSlots = this.GetDestinationSlots(e.Data, highlightPanelDragPoint);
            // Negative coordinates lie left of or above the highlight panel, and moves are refused
            // there.
            var isOverAppointmentsArea = highlightPanelDragPoint.X >= 0 && highlightPanelDragPoint.Y >= 0;
            bool canDrop = this.CanDropOverTargetArea(e.Data, destinationSlots, isOverAppointmentsArea);
            this.UpdateHighlightedSlots(e.Data, destinationSlots, canDrop);

            if (IsResizing(e.Data))
            {
                // Resizes always report Move; whether the span is accepted is shown only through
                // the highlight.
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = GetDragDropEffects(canDrop);
            }

            e.Handled = true;
            // destinationTarget is non-null only while this handler runs, so states built
            // elsewhere get no destination source from it.
            this.destinationTarget = null;
        }

        private ReadOnlyCollection<Slot> GetDestinationSlots(object data, Point relativeDragPoint)
        {
            // Reads the payload and state from the data, then delegates to the slot computation
            // for that payload type.
            IPayload payload = GetPayload(data);
            DragDropState state = this.GetState(data);
            var dragDestinationSlots = this.GetDestinationSlots(state, relativeDragPoint, payload);
            return dragDestinationSlots;
        }

        private bool CanDrop(DragDropState state, bool isOverAppointmentsArea)
        {
            // The behavior is only asked when the point is over the area and at least one slot
            // exists.
            bool hasDestinationSlots = state.DestinationSlots != null && state.DestinationSlots.Any();
            var canDrop = isOverAppointmentsArea && hasDestinationSlots != false && this.DragDropBehavior.CanDrop(state);
            return canDrop;
        }

        private bool CanResize(DragDropState state, ScheduleViewResizePayload payload, bool isOutsideAppointmentsArea)
        {
            // The resize must also stay in the view whose source holds the appointment's master.
            return isOutsideAppointmentsArea &&
                   state.DestinationSlots.Any() &&
                   this.DragDropBehavior.CanResize(state) &&
                   this.IsResizeOverTheSameScheduleView(payload.ResizedAppointment);
        }

        /// <summary>
        /// Determines whether a resize operation is currently in progress over the same schedulview, this can happen when DrawTimeRanges is true for example.
        /// If we choose to resize an appointment taken from this schedule view instance (as opposed from a drag and drop from another schedule view instance) 
        /// we want to know wether the current  destination is the source schedule view - we do not want to resize an appointment inside another schedule view 
        /// (as this does not make sense since appointments cannot be overlayed on the same schedule view).
        /// </summary>
        /// <param name="resizedAppointment">The appointment that is being resized.</param>
        /// <returns>True if the schedule view the appointment comes from is the same as the destination, false otherwise.</returns>
        private bool IsResizeOverTheSameScheduleView(IOccurrence resizedAppointment)
        {
            // The master is compared so that an occurrence of a recurring appointment matches the
            // series stored in the source.
            return this.DragSourceData != null &&
                   this.DragSourceData.OfType<IOccurrence>().Contains(resizedAppointment.GetMaster());
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            this.destinationTarget = sender as FrameworkElement;

            // Resizes are not applied here; OnDragDropCompleted applies LastApprovedTarget through
            // CompleteResize.
            if (!IsResizing(e.Data))
            {
                Point relativeDragPoint = this.PositioningHelper.GetFrameworkElemntTransformToRoot(this.dropTarget).Transform(e.GetPosition(this.dropTarget));
                Point highlightPanelDragPoint = this.PositioningHelper.TransFromPointToHighlightPanel(relativeDragPoint);

                this.CompleteDrag(e.Data, highlightPanelDragPoint);
                // The converted-data cache is dropped after each move drop, so the next foreign
                // data object is converted again.
                this.ClearConvertedDataCache();
            }

            // The target is cleared through the dispatcher instead of at once, so it stays set
            // until the current event processing finishes.
            this.destinationTarget.Dispatcher.BeginInvoke(new Action(() => this.SetTargetedAppointment(e, null)));

            // When dropping onto the view the drag started from, the destination is kept for the
            // state built in OnDragDropCompleted, which then resets it.
            if (this.destinationTarget != this.dragSource)
            {
                this.destinationTarget = null;
            }

            e.Handled = true;
        }

        private ReadOnlyCollection<Slot> GetDestinationSlots(DragDropState state, Point relativeDestinationPoint, IPayload payload)
        {
            var resizePayload = payload as ScheduleViewResizePayload;
            if (resizePayload != null)
            {
                // A resize always yields exactly one slot, built from the appointment and the
                // pointer time.
                Slot resizeSlot = this.CreateSlotForResize(resizePayload.ResizedAppointment, relativeDestinationPoint, resizePayload.IsResizingFromEnd);
                return new ReadOnlyCollection<Slot>(new[] { resizeSlot });
            }

            return this.GetDestinationSlots(state, ref relativeDestinationPoint, payload);
        }

        private ReadOnlyCollection<Slot> GetDestinationSlots(DragDropState state, ref Point relativeDestinationPoint, IPayload payload)
        {
            var dragPayload = payload as IDragDropPayload;
            if (dragPayload != null)
            {
                return this.GetDestinationSlotsForDrop(state, dragPayload.SourceResources, relativeDestinationPoint, dragPayload.OffsetFromAppointment);
            }

            // Data without a drag payload, such as foreign data, gets no source resources and a
            // zero time offset.
            return this.GetDestinationSlotsForDrop(state, Enumerable.Empty<object>(), relativeDestinationPoint, TimeSpan.Zero);
        }

        private void CompleteResize(object data)
        {
            // The resize uses LastApprovedTarget, the last position accepted during drag over, not
            // the final pointer position.
            var resizePayload = GetPayload(data) as ScheduleViewResizePayload;
            if (resizePayload != null)
            {
                var resizeState = this.GetStateForResize(resizePayload);
                resizeState.DestinationSlots = new ReadOnlyCollection<Slot>(new[] { resizePayload.LastApprovedTarget });
 
                this.DragDropBehavior.Resize(resizeState);
            }

            // Highlights are cleared even when the data carries no resize payload.
            this.FinishDrag();
        }

        private void FinishDrag()
        {
            // Clearing the highlights is the only cleanup done here.
            this.UpdateHighlightedSlots(new Slot[] { });
        }

        private void EnsureNotEditing()
        {
            // Both operations use the same IAppointment editor service fetched again for each
            // call.
            if (!this.ScheduleViewServiceProvider.GetService<IObjectEditor<IAppointment>>().Commit())
            {
                this.ScheduleViewServiceProvider.GetService<IObjectEditor<IAppointment>>().Cancel();
            }
        }

        private IEnumerable<Slot> GetHighlightSlotsForDrop(IEnumerable<IOccurrence> appointments, TimeSpan offset, IEnumerable<object> sourceResources, IEnumerable<object> desitinationResources)
        {
            // Lazy: each dragged appointment becomes a slot shifted by the same offset, so their
            // relative spacing is kept.
            foreach (var item in appointments.Select(item => ScheduleViewBase.CreateSlotForAppointment(item, SlotFactory.SlotType.DragDrop)))
            {
                item.Start += offset;
                item.End += offset;

                if (this.ScheduleViewServiceProvider.GetService<IGroupingConfigurationSettings>().GroupByResourceTypes.Any())
                {
                    // && binds tighter than ||, so resources change when there are destination but
                    // no source resources, or when both sets differ; e.g. source {A} and
                    // destination {B} moves the slot to B.
                    var needToUpdateResources = sourceResources == null && desitinationResources != null || !sourceResources.HaveSameElementsAsSet(desitinationResources);

                    if (needToUpdateResources)
                    {
                        item.SetResources(desitinationResources, needToUpdateResources);
                    }
                }

                yield return item;
            }
        }

        /// <summary>
        /// Returns null when the state has no appointment; callers treat null and empty alike in
        /// CanDrop.
        /// </summary>
        private ReadOnlyCollection<Slot> GetDestinationSlotsForDrop(DragDropState state, IEnumerable<object> sourceResources, Point relativeDestinationPoint, TimeSpan offsetFromAppointment)
        {
            if (state.Appointment == null)
            {
                return null;
            }

            IEnumerable<object> desitinationResources = this.PositioningHelper.GetGroupResources(relativeDestinationPoint);
            var destinationTime = this.PositioningHelper.GetTimeForPoint(relativeDestinationPoint);

            // Subtracting the grab offset turns the pointer time into the intended start of the
            // grabbed appointment.
            var dropTime = destinationTime - offsetFromAppointment;

            TimeSpan offset = TimeSpan.Zero;

            var snapData = new SnapData()
            {
                OriginalData = state.Appointment,
                ServiceProvider = state.ServiceProvider,
                CursorDateTime = destinationTime
            };

            // The snap service may move the start, e.g. to a slot boundary, and receives the
            // pointer time as context.
            var snapStart = state.ServiceProvider.GetService<ISnapService>().SnapStart(snapData, dropTime);

            // The offset is measured from the grabbed appointment; with a 9:00 start and a snapped
            // start of 14:00 every dragged appointment moves by 5 hours.
            offset = snapStart - state.Appointment.Start;

            // Materialized once so the time zone loop and callers work on the same slot instances.
            var slots = new ReadOnlyCollection<Slot>(this.GetHighlightSlotsForDrop(state.DraggedAppointments, offset, sourceResources, desitinationResources).ToList());

            foreach (var slot in slots)
            {
                // Every slot takes the time zone of the group under the pointer.
                slot.TimeZone = this.PositioningHelper.GetGroupTimeZone(relativeDestinationPoint);
            }

            return slots;
        }

        private void UpdateHighlightedSlots(IEnumerable<Slot> slots)
        {
            // Clearing and then adding keeps the same collection instance, so bindings stay
            // attached.
            this.HighlightedSlots.Clear();
            this.HighlightedSlots.AddRange(slots);
        }

        private IDateSpan GetNewAppointmentSpan(IDateSpan appointment, Point relativeDragPoint, bool isResizingFromEnd)
        {
            bool isAppointmentRecurring = appointment.IsRecurring();
            DateTime start = appointment.Start;
            DateTime end = appointment.End;

            // The pointer time is snapped to an end or a start depending on which grip is dragged.
            DateTime time = this.SnapTimeForResize(this.PositioningHelper.GetTimeForPoint(relativeDragPoint), appointment, isResizingFromEnd, isAppointmentRecurring);

            if (appointment.IsRecurring() && this.PositioningHelper.EnableSimpleReccurrenceRendering)
            {
                // In simple recurrence rendering, the time of day is put on the occurrence's start
                // date, and a time of day earlier than the visible day start is taken as the
                // following date.
                time = start.Date.Add(time.TimeOfDay);
                if (time.TimeOfDay < this.PositioningHelper.DayStartTime)
                {
                    time = start.Date.Add(time.TimeOfDay).AddDays(1);
                }
            }

            if (isResizingFromEnd)
            {
                // The span never inverts: from 9:00–10:00, dragging the end to 8:30 keeps 10:00,
                // while 11:00 gives 9:00–11:00; the start likewise moves only to times before the
                // end.
                end = time <= start ? end : time;
            }
            else
            {
                start = time >= end ? start : time;
            }

            return new DateSpan(start, end);
        }

        private DateTime SnapTimeForResize(DateTime time, IDateSpan originalTime, bool isResizingFromEnd, bool isAppointmentRecurring)
        {
            // The original span and the raw pointer time are passed as context for the snap
            // service.
            SnapData snapData = new SnapData()
            {
                OriginalData = originalTime,
                ServiceProvider = this.ScheduleViewServiceProvider,
                CursorDateTime = time
            };

            if (isResizingFromEnd)
            {
                return this.ScheduleViewServiceProvider.GetService<ISnapService>().SnapEnd(snapData, time);
            }
            else
            {
                return this.ScheduleViewServiceProvider.GetService<ISnapService>().SnapStart(snapData, time);
            }
        }

        private DragDropState GetDragDropState(object dragDataObject, IServiceProvider serviceProvider)
        {
            // Data from this control carries a drag payload; any other data is converted through
            // the behavior.
            IDragDropPayload dragDroppayload = GetPayload(dragDataObject) as IDragDropPayload;

            var draggedAppointments = dragDroppayload != null ? dragDroppayload.DraggedAppointments : this.ConvertDraggedData(dragDataObject);
            var dragSourceAppointment = dragDroppayload != null ? dragDroppayload.DraggedAppointment : draggedAppointments.FirstOrDefault();
            // The source is set only when the drag started from a ScheduleViewBase drop target,
            // otherwise it is null.
            var dragDropState = DragDropState.GetDragState(this.dragSource is ScheduleViewBase ? (this.dragSource as ScheduleViewBase).AppointmentsSource : null, dragSourceAppointment);

            dragDropState.DraggedAppointments = draggedAppointments;
            dragDropState.ServiceProvider = serviceProvider;

            dragDropState.DestinationAppointmentsSource = this.destinationTarget is ScheduleViewBase ? (this.destinationTarget as ScheduleViewBase).AppointmentsSource : null;
            // With a payload the slot duration is the dragged appointment's duration; for foreign
            // data it is the duration of the first slot from ISlotIterationService, which must be
            // registered.
            dragDropState.SlotDuration = dragDroppayload != null ? dragDropState.Appointment.Duration() : dragDropState.ServiceProvider.GetServiceOrThrow<ISlotIterationService>().GetSlots().First().Duration();
            dragDropState.TargetedAppointment = this.targetedAppointment;
            // Source resources exist only for payloads from this control; foreign data gets null.
            dragDropState.SourceResources = dragDroppayload != null ? dragDroppayload.SourceResources.Cast<IResource>() : null;
            return dragDropState;
        }

        private IPayload CreateDragPayloadFullTrust(IOccurrence draggedAppointment, Point startPoint, Point clickedPoint)
        {
            // Mirrors the partial-trust branch of CreateDragPayload with the full-trust payload
            // type.
            var scheduleViewDragDropPayload = new ScheduleViewDragDropPayload(this.DragSourceData, this.GetDraggedAppointments(), draggedAppointment);
            ((IDragDropPayload)scheduleViewDragDropPayload).OffsetFromAppointment = this.GetMouseTimeOffsetForDrag(startPoint, draggedAppointment);
            ((IDragDropPayload)scheduleViewDragDropPayload).SourceResources = this.PositioningHelper.GetGroupResources(clickedPoint);

            scheduleViewDragDropPayload.DataObjectProvider = this.DataObjectProvider;

            // The behavior may narrow or change the dragged items; its list replaces the selection
            // stored in the payload.
            scheduleViewDragDropPayload.DraggedAppointments = this.DragDropBehavior.CoerceDraggedItems(this.GetDragDropState(scheduleViewDragDropPayload)).ToList();

            return scheduleViewDragDropPayload;
        }

        private IEnumerable<IOccurrence> ConvertDraggedData(object dragDataObject)
        {
            // With caching on, the data object is compared by Equals with the last one seen; a
            // different or collected object triggers one new conversion, otherwise the cached list
            // is returned on every drag over.
            if (this.DragDropBehavior.CacheConvertedDragData)
            {
                if (this.dataObjectWeakRef == null
                    || !this.dataObjectWeakRef.IsAlive
                    || !this.dataObjectWeakRef.Target.Equals(dragDataObject))
                {
                    this.convertedDataCache = this.DragDropBehavior.ConvertDraggedData(dragDataObject).ToList();
                    this.dataObjectWeakRef = new WeakReference(dragDataObject);
                }

                return this.convertedDataCache;
            }

            // With caching off the cache is dropped and conversion runs on every call.
            this.ClearConvertedDataCache();
            return this.DragDropBehavior.ConvertDraggedData(dragDataObject).ToList();
        }

        private void ClearConvertedDataCache()
        {
            // Clearing both fields makes the next cached conversion run again.
            this.convertedDataCache = null;
            this.dataObjectWeakRef = null;
        }
    }
}
