using System;
using System.Windows;
using System.Windows.Input;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Encapsulates the drag/drop functionality.
    /// </summary>
    internal class DragElementHelper
    {
        private UIElement element;

        /// <summary>
        /// Initializes an instance of the <see cref="DragElementHelper"/> class.
        /// </summary>
        /// <param name="element">The element to provide drag/drop functionality to.</param>
        public DragElementHelper(UIElement element)
        {
            // By default positions are measured relative to the dragged element itself.
            this.RelativeToElement = this.element = element;

            this.AddHandlers();
        }

        /// <summary>
        /// Gets the starting drag position of the pointer.
        /// </summary>
        public Point DragStartPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets whether the element is being dragged.
        /// </summary>
        public bool IsDragging
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets whether the element is waiting for the mouse to start being dragged.
        /// </summary>
        public bool IsWaitingForDrag
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the element the drag position should be relative to.
        /// </summary>
        public UIElement RelativeToElement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the method that should be called when starting drag.
        /// </summary>
        public Action<Point> StartDragCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the method that should be called when dragging.
        /// </summary>
        public Action<Point> DragDeltaCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Removes the handlers provided by this helper and cleans references.
        /// </summary>
        public void Detach()
        {
            if (this.element != null)
            {
                // Must match the AddHandler registration; otherwise the handler keeps the helper
                // alive after Detach.
                this.element.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnElementMouseLeftButtonUp));

                this.element.MouseMove -= new MouseEventHandler(this.OnElementMouseMove);
                this.element.LostMouseCapture -= new MouseEventHandler(this.OnElementLostMouseCapture);

                this.element = null;
            }

            this.RelativeToElement = null;
        }

        /// <summary>
        /// Prepares the element for dragging - stores initial pointer position and waits for an immediate move.
        /// This method is useful, when we want to bypass the <see cref="OnMouseLeftButtonDown"/> method and call it when needed.
        /// </summary>
        /// <param name="startPoint">The initial pointer position.</param>
        public void PrepareForDrag(Point startPoint)
        {
            this.DragStartPoint = startPoint;
            this.IsWaitingForDrag = true;
        }

        /// <summary>
        /// Enables/applies the drag functionality.
        /// </summary>
        /// <param name="position">The current pointer position.</param>
        public void DoDrag(Point position)
        {
            if (this.IsWaitingForDrag)
            {
                // The drag starts only once the pointer has moved at least the threshold on either
                // axis, so a plain click never becomes a drag.
                if (Math.Abs(position.X - this.DragStartPoint.X) >= RadDragAndDropManager.DragStartThreshold || Math.Abs(position.Y - this.DragStartPoint.Y) >= RadDragAndDropManager.DragStartThreshold)
                {
                    this.IsWaitingForDrag = false;
                    // Dragging counts as started only if capture succeeds. If capture fails,
                    // neither waiting nor dragging stays set, yet the start callback still runs.
                    this.IsDragging = this.element.CaptureMouse();

                    if (this.StartDragCallback != null)
                    {
                        this.StartDragCallback(position);
                    }
                }
            }
            else if (this.IsDragging)
            {
                if (this.DragDeltaCallback != null)
                {
                    this.DragDeltaCallback(position);
                }
            }
        }

        /// <summary>
        /// Toggles the drag/drop functionality off.
        /// </summary>
        public void StopDrag()
        {
            this.IsDragging = this.IsWaitingForDrag = false;
            // Throws if called after Detach, because element is then null. Releasing capture
            // raises LostMouseCapture, which calls StopDrag again; the second call is harmless.
            this.element.ReleaseMouseCapture();
        }

        public void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Ignores events where the button is not actually down.
            if (e.ButtonState != MouseButtonState.Pressed)
            {
                return;
            }

            this.PrepareForDrag(e.GetPosition(RelativeToElement));
        }

        /// <summary>
        /// Adds the event handlers to the element.
        /// </summary>
        private void AddHandlers()
        {
            // handledEventsToo is false, so a button-up already handled by a child does not end
            // the drag here.
            this.element.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnElementMouseLeftButtonUp), false);

            this.element.MouseMove += new MouseEventHandler(this.OnElementMouseMove);
            this.element.LostMouseCapture += new MouseEventHandler(this.OnElementLostMouseCapture);
        }

        private void OnElementMouseMove(object sender, MouseEventArgs e)
        {
            // Touch input is ignored so that only the mouse drives this helper.
            if (!TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                Point position = e.GetPosition(this.RelativeToElement);

                this.DoDrag(position);
            }
        }

        private void OnElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                this.StopDrag();
            }
        }

        private void OnElementLostMouseCapture(object sender, MouseEventArgs e)
        {
            // Losing capture, for example to another window, ends the drag so the state does not
            // get stuck.
            this.StopDrag();
        }
    }
}
