using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Handles touch gestures on a document presenter: a handler says which gestures it takes and whether
    /// a touch at given points is its to handle; the gestures it takes are passed to it.
    /// </summary>
    internal abstract class DocumentTouchHandler
    {
        public virtual bool CanTap
        {
            get { return false; }
        }

        public virtual bool CanSwipe
        {
            get { return false; }
        }

        public virtual bool CanPinch
        {
            get { return false; }
        }

        public virtual bool ShouldHandleTouch(params Point[] positions)
        {
            return false;
        }

        public virtual void Tap(TapEventArgs args)
        {
        }

        public virtual void TapHoldAndRelease(TouchEventArgs args)
        {
        }

        public virtual void SwipeStarted(TouchEventArgs args)
        {
        }

        public virtual void Swipe(SwipeEventArgs args)
        {
        }

        public virtual void SwipeFinished(TouchEventArgs args)
        {
        }

        public virtual void SwipeInertia(SwipeInertiaEventArgs args)
        {
        }

        public virtual void PinchStarted(PinchEventArgs args)
        {
        }

        public virtual void Pinch(PinchEventArgs args)
        {
        }
    }

    /// <summary>
    /// Passes the touch gestures on an element to its handlers. On touch down the first handler (in the
    /// order added) that claims the touch point becomes the active one; each gesture goes to the active
    /// handler if it takes that gesture, else to the first handler that does.
    /// </summary>
    internal class DocumentTouchHandlerManager
    {
        private readonly UIElement owner;

        private readonly List<DocumentTouchHandler> handlers = new List<DocumentTouchHandler>();

        private DocumentTouchHandler activeHandler;

        public DocumentTouchHandlerManager(UIElement owner)
        {
            this.owner = owner;
            TouchManager.AddTouchDownEventHandler(owner, this.OnTouchDown, true);
            TouchManager.AddTapEventHandler(owner, (sender, args) => this.Dispatch(h => h.CanTap, h => h.Tap(args)));
            TouchManager.AddTapHoldAndReleaseEventHandler(owner, (sender, args) => this.Dispatch(h => true, h => h.TapHoldAndRelease(args)), false);
            TouchManager.AddSwipeStartedEventHandler(owner, (sender, args) => this.Dispatch(h => h.CanSwipe, h => h.SwipeStarted(args)));
            TouchManager.AddSwipeEventHandler(owner, (sender, args) => this.Dispatch(h => h.CanSwipe, h => h.Swipe(args)));
            TouchManager.AddSwipeFinishedEventHandler(owner, (sender, args) => this.Dispatch(h => h.CanSwipe, h => h.SwipeFinished(args)));
            TouchManager.AddSwipeInertiaEventHandler(owner, (sender, args) => this.Dispatch(h => h.CanSwipe, h => h.SwipeInertia(args)));
            TouchManager.AddPinchStartedEventHandler(owner, (sender, args) => this.Dispatch(h => h.CanPinch, h => h.PinchStarted(args)));
            TouchManager.AddPinchEventHandler(owner, (sender, args) => this.Dispatch(h => h.CanPinch, h => h.Pinch(args)));
        }

        public void AddTouchHandler(DocumentTouchHandler handler)
        {
            this.handlers.Add(handler);
        }

        private void OnTouchDown(object sender, TouchEventArgs args)
        {
            Point point = args.GetTouchPoint(this.owner).Position;
            this.activeHandler = this.handlers.FirstOrDefault(h => h.ShouldHandleTouch(point));
        }

        private void Dispatch(System.Func<DocumentTouchHandler, bool> takes, System.Action<DocumentTouchHandler> handle)
        {
            DocumentTouchHandler handler = this.activeHandler != null && takes(this.activeHandler) ? this.activeHandler : this.handlers.FirstOrDefault(takes);
            if (handler != null)
            {
                handle(handler);
            }
        }
    }
}
