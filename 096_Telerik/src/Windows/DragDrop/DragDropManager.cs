using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Telerik.Windows.DragDrop
{
    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);

    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);

    /// <summary>
    /// Data of <see cref="DragDropManager.DragInitializeEvent"/>, raised on the element that the
    /// user starts to drag: handlers give the data, the allowed effects and the drag cue, or cancel.
    /// </summary>
    public class DragInitializeEventArgs : RadRoutedEventArgs
    {
        public DragInitializeEventArgs(RoutedEvent routedEvent, object source, Point relativeStartPoint)
            : base(routedEvent, source)
        {
            this.RelativeStartPoint = relativeStartPoint;
            this.AllowedEffects = DragDropEffects.All;
        }

        public object Data { get; set; }

        public object DragVisual { get; set; }

        public Point DragVisualOffset { get; set; }

        public Point RelativeStartPoint { get; private set; }

        public DragDropEffects AllowedEffects { get; set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Data of <see cref="DragDropManager.DragDropCompletedEvent"/>, raised on the drag source when the drag ends.
    /// </summary>
    public class DragDropCompletedEventArgs : RadRoutedEventArgs
    {
        public DragDropCompletedEventArgs(RoutedEvent routedEvent, object source, DragDropEffects effects)
            : base(routedEvent, source)
        {
            this.Effects = effects;
        }

        public DragDropEffects Effects { get; private set; }

        /// <summary>
        /// The data that was dragged.
        /// </summary>
        public object Data { get; internal set; }
    }

    /// <summary>
    /// Reads dragged data back in the format it was given.
    /// </summary>
    public static class DragDropPayloadManager
    {
        /// <summary>
        /// A new, empty payload for a drag: data is put in it by format name (SetData) and read back by
        /// <see cref="GetDataFromObject"/>. No caller gives a data converter; none is applied.
        /// </summary>
        public static IDataObject GeneratePayload(object dataConverter)
        {
            return new DataObject();
        }

        /// <summary>
        /// The data of the format (a type or a format name) from a WPF data object, or the dragged object
        /// itself when it is of the type asked for; null when there is none of that format.
        /// </summary>
        public static object GetDataFromObject(object draggedData, object format)
        {
            Type type = format as Type;
            IDataObject dataObject = draggedData as IDataObject;
            if (dataObject == null)
            {
                return type != null && type.IsInstanceOfType(draggedData) ? draggedData : null;
            }

            if (type != null)
            {
                return dataObject.GetDataPresent(type) ? dataObject.GetData(type) : null;
            }

            string name = format as string;
            return name != null && dataObject.GetDataPresent(name) ? dataObject.GetData(name) : null;
        }
    }

    /// <summary>
    /// A drag in progress: shows its drag cue over the source's window, under the pointer.
    /// </summary>
    public sealed class DragDropOperation
    {
        private readonly UIElement source;
        private readonly Window window;
        private readonly Point visualOffset;
        private readonly Popup popup;

        internal DragDropOperation(UIElement source, object dragVisual, Point visualOffset)
        {
            this.source = source;
            this.window = source != null ? Window.GetWindow(source) : null;
            this.visualOffset = visualOffset;
            UIElement visual = dragVisual as UIElement;
            if (visual != null && this.window != null)
            {
                this.popup = new Popup { Child = visual, AllowsTransparency = true, IsHitTestVisible = false, Placement = PlacementMode.Relative, PlacementTarget = this.window };
                this.window.AddHandler(UIElement.PreviewDragOverEvent, new DragEventHandler(this.OnDragOver), true);
            }
        }

        /// <summary>
        /// Moves the drag cue to a touch point given relative to an element.
        /// </summary>
        public void DragSourceTapMove(Point position, UIElement relativeTo)
        {
            UIElement from = relativeTo ?? this.source;
            if (this.popup != null && from != null)
            {
                this.MoveTo(from.TranslatePoint(position, this.window));
            }
        }

        /// <summary>
        /// The touch that drags lifts: the drag cue goes.
        /// </summary>
        public void DragSourceTapUp(Point position, UIElement relativeTo)
        {
            this.Close();
            DragDropManager.IsInTouchDrag = false;
        }

        internal void Show(Point start)
        {
            if (this.popup != null)
            {
                this.MoveTo(this.source.TranslatePoint(start, this.window));
                this.popup.IsOpen = true;
            }
        }

        internal void Close()
        {
            if (this.popup != null)
            {
                this.popup.IsOpen = false;
                this.popup.Child = null;
                this.window.RemoveHandler(UIElement.PreviewDragOverEvent, new DragEventHandler(this.OnDragOver));
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            this.MoveTo(e.GetPosition(this.window));
        }

        private void MoveTo(Point pointInWindow)
        {
            this.popup.HorizontalOffset = pointInWindow.X + this.visualOffset.X;
            this.popup.VerticalOffset = pointInWindow.Y + this.visualOffset.Y;
        }
    }

    /// <summary>
    /// Drag and drop on top of the WPF one: an element with <see cref="AllowDragProperty"/> set
    /// raises <see cref="DragInitializeEvent"/> once the mouse moves it further than the system
    /// drag distance; its handlers give the data and drag cue (giving neither starts no drag),
    /// the drag runs as a WPF drag with the
    /// cue under the pointer, and <see cref="DragDropCompletedEvent"/> reports how it ended.
    /// </summary>
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragInitializeEvent =
            EventManager.RegisterRoutedEvent("DragInitialize", RoutingStrategy.Bubble, typeof(DragInitializeEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragDropCompletedEvent =
            EventManager.RegisterRoutedEvent("DragDropCompleted", RoutingStrategy.Bubble, typeof(DragDropCompletedEventHandler), typeof(DragDropManager));

        public static readonly DependencyProperty AllowDragProperty =
            DependencyProperty.RegisterAttached("AllowDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false, OnAllowDragChanged));

        private static readonly DependencyProperty DragStartPointProperty =
            DependencyProperty.RegisterAttached("DragStartPoint", typeof(Point?), typeof(DragDropManager), new PropertyMetadata(null));

        public static bool IsDragInProgress { get; private set; }

        /// <summary>
        /// Set while a drag started by touch runs.
        /// </summary>
        public static bool IsInTouchDrag { get; set; }

        public static DragDropOperation DragOperation { get; private set; }

        /// <summary>
        /// How far the mouse must move across (and down) before a drag starts; the system distances unless set.
        /// </summary>
        public static double MinimumHorizontalDragDistance { get; set; } = SystemParameters.MinimumHorizontalDragDistance;

        public static double MinimumVerticalDragDistance { get; set; } = SystemParameters.MinimumVerticalDragDistance;

        public static bool GetAllowDrag(DependencyObject element)
        {
            return (bool)element.GetValue(AllowDragProperty);
        }

        public static void SetAllowDrag(DependencyObject element, bool value)
        {
            element.SetValue(AllowDragProperty, value);
        }

        public static void AddDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler)
        {
            AsElement(element).AddHandler(DragInitializeEvent, handler);
        }

        public static void RemoveDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler)
        {
            AsElement(element).RemoveHandler(DragInitializeEvent, handler);
        }

        public static void AddDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler)
        {
            AsElement(element).AddHandler(DragDropCompletedEvent, handler);
        }

        public static void RemoveDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler)
        {
            AsElement(element).RemoveHandler(DragDropCompletedEvent, handler);
        }

        public static void AddDragEnterHandler(DependencyObject element, DragEventHandler handler)
        {
            AsElement(element).AddHandler(System.Windows.DragDrop.DragEnterEvent, handler);
        }

        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler)
        {
            AsElement(element).AddHandler(System.Windows.DragDrop.DragOverEvent, handler);
        }

        public static void AddDragLeaveHandler(DependencyObject element, DragEventHandler handler)
        {
            AsElement(element).AddHandler(System.Windows.DragDrop.DragLeaveEvent, handler);
        }

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler)
        {
            AsElement(element).AddHandler(System.Windows.DragDrop.DropEvent, handler);
        }

        public static void RemoveDragOverHandler(DependencyObject element, DragEventHandler handler)
        {
            AsElement(element).RemoveHandler(System.Windows.DragDrop.DragOverEvent, handler);
        }

        public static void RemoveDragLeaveHandler(DependencyObject element, DragEventHandler handler)
        {
            AsElement(element).RemoveHandler(System.Windows.DragDrop.DragLeaveEvent, handler);
        }

        public static void RemoveDropHandler(DependencyObject element, DragEventHandler handler)
        {
            AsElement(element).RemoveHandler(System.Windows.DragDrop.DropEvent, handler);
        }

        public static void AddQueryContinueDragHandler(DependencyObject element, QueryContinueDragEventHandler handler)
        {
            AsElement(element).AddHandler(System.Windows.DragDrop.QueryContinueDragEvent, handler);
        }

        public static void RemoveQueryContinueDragHandler(DependencyObject element, QueryContinueDragEventHandler handler)
        {
            AsElement(element).RemoveHandler(System.Windows.DragDrop.QueryContinueDragEvent, handler);
        }

        public static void AddGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler)
        {
            AsElement(element).AddHandler(System.Windows.DragDrop.GiveFeedbackEvent, handler);
        }

        public static void RemoveGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler)
        {
            AsElement(element).RemoveHandler(System.Windows.DragDrop.GiveFeedbackEvent, handler);
        }

        private static bool? isFullTrust;

        /// <summary>
        /// Whether the application runs with full trust (unrestricted UI permission), so that
        /// system data objects may be used.
        /// </summary>
        public static bool IsFullTrust
        {
            get
            {
                if (!isFullTrust.HasValue)
                {
                    try
                    {
                        new System.Security.Permissions.UIPermission(System.Security.Permissions.PermissionState.Unrestricted).Demand();
                        isFullTrust = true;
                    }
                    catch (System.Security.SecurityException)
                    {
                        isFullTrust = false;
                    }
                }

                return isFullTrust.Value;
            }
        }

        /// <summary>
        /// Drags <paramref name="data"/> from <paramref name="dragSource"/>, showing
        /// <paramref name="dragVisual"/> at <paramref name="dragVisualOffset"/> from the pointer, and
        /// raises <see cref="DragDropCompletedEvent"/> on the source when the drop is done.
        /// </summary>
        public static void DoDragDrop(DependencyObject dragSource, object data, DragDropEffects allowedEffects, DragDropKeyStates initialKeyState, object dragVisual, Point relativeStartPoint, Point dragVisualOffset)
        {
            UIElement source = AsElement(dragSource);
            DragDropEffects effects = DragDropEffects.None;
            IsDragInProgress = true;
            DragOperation = new DragDropOperation(source, dragVisual, dragVisualOffset);
            try
            {
                DragOperation.Show(relativeStartPoint);
                effects = System.Windows.DragDrop.DoDragDrop(source, data ?? string.Empty, allowedEffects);
            }
            finally
            {
                DragOperation.Close();
                DragOperation = null;
                IsDragInProgress = false;
                IsInTouchDrag = false;
            }

            source.RaiseEvent(new DragDropCompletedEventArgs(DragDropCompletedEvent, source, effects) { Data = data });
        }

        private static UIElement AsElement(DependencyObject element)
        {
            UIElement uiElement = element as UIElement;
            if (uiElement == null)
            {
                throw new ArgumentException("Drag and drop needs a UIElement.", "element");
            }
            return uiElement;
        }

        private static void OnAllowDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element == null)
            {
                return;
            }

            element.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            element.PreviewMouseMove -= OnPreviewMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                element.PreviewMouseMove += OnPreviewMouseMove;
            }
        }

        private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)sender;
            element.SetValue(DragStartPointProperty, e.GetPosition(element));
        }

        private static void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            UIElement element = (UIElement)sender;
            Point? start = (Point?)element.GetValue(DragStartPointProperty);
            if (start == null || IsDragInProgress)
            {
                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                element.ClearValue(DragStartPointProperty);
                return;
            }

            Vector moved = e.GetPosition(element) - start.Value;
            if (Math.Abs(moved.X) < MinimumHorizontalDragDistance && Math.Abs(moved.Y) < MinimumVerticalDragDistance)
            {
                return;
            }

            element.ClearValue(DragStartPointProperty);
            DragInitializeEventArgs args = new DragInitializeEventArgs(DragInitializeEvent, element, start.Value);
            element.RaiseEvent(args);
            // A drag starts only when a handler gave something to drag (data or a drag cue).
            if (!args.Cancel && (args.Data != null || args.DragVisual != null))
            {
                DoDragDrop(element, args.Data, args.AllowedEffects, DragDropKeyStates.LeftMouseButton, args.DragVisual, start.Value, args.DragVisualOffset);
            }
        }
    }

    public static class GiveFeedbackEventArgsExtensions
    {
        /// <summary>
        /// Shows <paramref name="cursor"/> while the drag gives this feedback.
        /// </summary>
        public static void SetCursor(this GiveFeedbackEventArgs e, Cursor cursor)
        {
            Mouse.SetCursor(cursor);
        }
    }
}
