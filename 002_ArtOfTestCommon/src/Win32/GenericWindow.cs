/*
 * GenericWindow subclasses a native window and turns its raw window messages into higher-level
 * mouse, keyboard, move and activation events. WndProc copies each message, raises
 * MessageReceived, and then runs a pre pass that raises key messages and left or right button Pre
 * events. It then calls default processing unless a Pre handler asked to stop, and afterwards runs
 * a post pass that raises move, activation and mouse events. Click detection shares three pieces
 * of state across messages: the point where the button went down, a moved flag and a
 * double-clicked flag. Keyboard messages are also fed to a KeyboardMessageProcessor, which is
 * rebuilt on every handle change and whose events are re-raised as KeyDown, KeyPressed and KeyUp.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace ArtOfTest.Common.Win32
{
    internal class GenericWindow : NativeWindow
    {
        /// <summary>
        /// The args carry the handle of the other window involved, taken from lParam of the
        /// activation message.
        /// </summary>
        public event EventHandler<WindowActivationEventArgs> Activated;
        public event EventHandler<WindowActivationEventArgs> Deactivated;

        /// <summary>
        /// Click and DoubleClick fire for the left, right and middle buttons alike and carry no
        /// position; MouseClick and MouseDoubleClick add the button and coordinates.
        /// </summary>
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseClick;
        public event MouseEventHandler MouseDoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        /// <summary>
        /// Receives every keyboard message before the keyboard processor sees it.
        /// </summary>
        public event EventHandler<WindowsMessageEventArgs> KeyMessage;

        /// <summary>
        /// These fire before default processing and only for the left and right buttons. A
        /// PreMouseDown or PreMouseUp handler that sets StopTunneling keeps that message from
        /// reaching base.WndProc. PreMouseClick gets plain MouseEventArgs, so it cannot stop
        /// anything.
        /// </summary>
        public event MouseEventHandler PreMouseDown;
        public event MouseEventHandler PreMouseClick;
        public event MouseEventHandler PreMouseUp;

        /// <summary>
        /// Raised first for every message, with a copy of it.
        /// </summary>
        public event EventHandler<WindowsMessageEventArgs> MessageReceived;
        /// <summary>
        /// Raised after default processing for any of several move, size and position messages, so
        /// one drag can raise it many times.
        /// </summary>
        public event EventHandler WindowMoved;
        public event KeyPressEventHandler KeyPressed;
        public event KeyEventHandler KeyUp;
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Client coordinates from lParam at the last button down or pre-down, used as the origin
        /// for the drag threshold.
        /// </summary>
        int _xAtMouseDown;
        int _yAtMouseDown;
        /// <summary>
        /// Set once the mouse moves more than one pixel from the down point on either axis; while
        /// it is set, the button up raises no click.
        /// </summary>
        bool _movedSinceMouseDown;
        /// <summary>
        /// Set by a double-click message and cleared by the next button down, so the up that
        /// follows a double-click raises no single click.
        /// </summary>
        bool _doubleClicked;
        /// <summary>
        /// Null until the first handle change creates it.
        /// </summary>
        KeyboardMessageProcessor _kbProcessor;
        protected virtual void OnKeyPressed(KeyPressEventArgs e)
        {
            if (KeyPressed != null) KeyPressed(this, e);
        }
        protected virtual void OnKeyUp(KeyEventArgs e)
        {
            if (KeyUp != null) KeyUp(this, e);
        }
        protected virtual void OnKeyDown(KeyEventArgs e)
        {
            if (KeyDown != null) KeyDown(this, e);
        }

        protected virtual void OnWindowMoved()
        {
            if (WindowMoved != null) WindowMoved(this, EventArgs.Empty);
        }

        protected virtual void OnActivated(IntPtr deactivated)
        {
            if (Activated != null) Activated(this, new WindowActivationEventArgs(deactivated));
        }
        protected virtual void OnDeactivated(IntPtr activated)
        {
            if (Deactivated != null) Deactivated(this, new WindowActivationEventArgs(activated));
        }

        protected virtual void OnClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }
        protected virtual void OnDoubleClick()
        {
            if (DoubleClick != null) DoubleClick(this, EventArgs.Empty);
        }
        /// <summary>
        /// The args report a click count of 1; stopProcessing is left unchanged here.
        /// </summary>
        protected virtual void OnMouseClick(MouseButtons button, int x, int y, ref bool stopProcessing)
        {
            if (MouseClick != null) MouseClick(this, new MouseEventArgs(button, 1, x, y, 0));
        }
        protected virtual void OnMouseDoubleClick(MouseButtons button, int x, int y)
        {
            // Uses the tunneling args type with a click count of 2, but nothing is read back from
            // the handlers.
            if (MouseDoubleClick != null) MouseDoubleClick(this, new TunnelingMouseEventArgs(button, 2,x, y, 0));
        }
        /// <summary>
        /// The click count and delta are 0. If any handler sets StopTunneling, that is returned to
        /// the caller through stopProcessing.
        /// </summary>
        protected virtual void OnMouseDown(MouseButtons button, int x, int y, ref bool stopProcessing)
        {
            if (MouseDown != null)
            {
                TunnelingMouseEventArgs e = new TunnelingMouseEventArgs(button, 0, x, y, 0);
                MouseDown(this, e);
                if (e.StopTunneling)
                    stopProcessing = true;
            }
        }
        protected virtual void OnMouseUp(MouseButtons button, int x, int y, ref bool stopProcessing)
        {
            if (MouseUp != null)
            {
                TunnelingMouseEventArgs e = new TunnelingMouseEventArgs(button, 0, x, y, 0);
                MouseUp(this, e);
                if (e.StopTunneling)
                    stopProcessing = true;
            }
        }
        protected virtual void OnMouseMove(int x, int y)
        {
            if (MouseMove != null) MouseMove(this, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }
        /// <summary>
        /// KeyMessage subscribers run before the message is handed to the processor, whose events
        /// come back through the handlers at the end of the class.
        /// </summary>
        protected virtual void OnKeyMessage(Message m)
        {

            if (KeyMessage != null) KeyMessage(this, new WindowsMessageEventArgs(m));
            if(_kbProcessor != null)
                _kbProcessor.ProcessMessage(m); 
        }
        protected virtual void OnPreMouseDown(MouseButtons button, int x, int y, ref bool stopProcessing)
        {
            if (PreMouseDown != null)
            {
                TunnelingMouseEventArgs e = new TunnelingMouseEventArgs(button, 0, x, y, 0);
                PreMouseDown(this, e);
                if (e.StopTunneling)
                    stopProcessing = true;
            }
        }
        protected virtual void OnPreMouseClick(MouseButtons button, int x, int y)
        {
            if (PreMouseClick != null)
            {
                MouseEventArgs e = new MouseEventArgs(button, 1, x, y, 0);
                PreMouseClick(this, e);
            }
        }
        protected virtual void OnPreMouseUp(MouseButtons button, int x, int y, ref bool stopProcessing)
        {
            if (PreMouseUp != null)
            {
                TunnelingMouseEventArgs e = new TunnelingMouseEventArgs(button, 0, x, y, 0);
                PreMouseUp(this, e);
                if (e.StopTunneling)
                    stopProcessing = true;
            }
        }

        protected virtual void OnMessageReceived(Message m)
        {
            if(MessageReceived != null) MessageReceived(this, new WindowsMessageEventArgs(m));
        }


        /// <summary>
        /// A fresh processor is built on each handle change, including the first assignment, so any
        /// key state held by the previous processor does not carry over.
        /// </summary>
        protected override void OnHandleChange()
        {
            base.OnHandleChange();
            _kbProcessor = new KeyboardMessageProcessor();
            _kbProcessor.KeyDown += _kbProcessor_KeyDown;
            _kbProcessor.KeyPress += _kbProcessor_KeyPress;
            _kbProcessor.KeyUp += _kbProcessor_KeyUp;
        }


        /// <summary>
        /// Detaches from the processor's events after the base release; the field stays set, so
        /// later key messages still reach the processor but are no longer re-raised here.
        /// </summary>
        public override void ReleaseHandle()
        {
            base.ReleaseHandle();
            if (_kbProcessor != null)
            {
                _kbProcessor.KeyDown -= _kbProcessor_KeyDown;
                _kbProcessor.KeyPress -= _kbProcessor_KeyPress;
                _kbProcessor.KeyUp -= _kbProcessor_KeyUp;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The copy goes to subscribers and drives the post pass, so changes that base.WndProc
            // makes to m do not alter what the second switch reads.
            Message m2 = new Message();
            m2.HWnd = m.HWnd;
            m2.LParam = m.LParam;
            m2.WParam = m.WParam;
            m2.Msg = m.Msg;
            m2.Result = m.Result;
            OnMessageReceived(m2);
            
            // Only PreMouseDown and PreMouseUp handlers can set this before default processing
            // runs.
            bool stopProcessing = false;

            // Decoded for every message but only used by the mouse cases.
            int x = WindowsMessageUtils.GetXLParam(m2.LParam);
            int y = WindowsMessageUtils.GetYLParam(m2.LParam);
            // Pre pass: keyboard messages and left or right button down and up. Middle-button and
            // double-click messages get no pre events.
            switch ((NativeMethods.WindowsMessages)m.Msg)
            {
                case NativeMethods.WindowsMessages.WM_SETHOTKEY:
                case NativeMethods.WindowsMessages.WM_KEYDOWN:
                case NativeMethods.WindowsMessages.WM_KEYUP:
                case NativeMethods.WindowsMessages.WM_CHAR:
                case NativeMethods.WindowsMessages.WM_DEADCHAR:
                case NativeMethods.WindowsMessages.WM_SYSKEYDOWN:
                case NativeMethods.WindowsMessages.WM_SYSKEYUP:
                case NativeMethods.WindowsMessages.WM_SYSCHAR:
                case NativeMethods.WindowsMessages.WM_SYSDEADCHAR:
                case NativeMethods.WindowsMessages.WM_KEYLAST:
                    OnKeyMessage(m2);
                    break;
                // The down state is reset here and again in the post pass for the same message, so
                // both passes measure from the same origin.
                case NativeMethods.WindowsMessages.WM_RBUTTONDOWN:
                    OnPreMouseDown(MouseButtons.Right, x, y, ref stopProcessing);
                    _xAtMouseDown = x;
                    _yAtMouseDown = y;
                    _doubleClicked = false;
                    _movedSinceMouseDown = false;
                    break;
                case NativeMethods.WindowsMessages.WM_RBUTTONUP:
                    // The click test uses state from before this message, exactly as the post pass
                    // does.
                    if (!_movedSinceMouseDown && !_doubleClicked)
                    {
                        OnPreMouseClick(MouseButtons.Right, x, y);
                    }
                    OnPreMouseUp(MouseButtons.Right, x, y, ref stopProcessing);
                    break;
                case NativeMethods.WindowsMessages.WM_LBUTTONDOWN:
                    OnPreMouseDown(MouseButtons.Left, x, y, ref stopProcessing);
                    _xAtMouseDown = x;
                    _yAtMouseDown = y;
                    _doubleClicked = false;
                    _movedSinceMouseDown = false;
                    break;
                case NativeMethods.WindowsMessages.WM_LBUTTONUP:
                    if (!_movedSinceMouseDown && !_doubleClicked)
                    {
                        OnPreMouseClick(MouseButtons.Left, x, y);
                    }
                    OnPreMouseUp(MouseButtons.Left, x, y, ref stopProcessing);
                    break;
                // A left double-click has no pre event and goes straight to default processing.
                case NativeMethods.WindowsMessages.WM_LBUTTONDBLCLK:
                    break;
            }
            // Skipping default processing does not skip the post pass; the events below still
            // fire.
            if (!stopProcessing)
                base.WndProc(ref m);
            // Post pass, run after default processing and keyed on the copied message id.
            switch ((NativeMethods.WindowsMessages)m2.Msg)
            {
                case NativeMethods.WindowsMessages.WM_MOVE:
                case NativeMethods.WindowsMessages.WM_SIZE:
                case NativeMethods.WindowsMessages.WM_WINDOWPOSCHANGING:
                case NativeMethods.WindowsMessages.WM_WINDOWPOSCHANGED:
                    OnWindowMoved();
                    break;

                case NativeMethods.WindowsMessages.WM_ACTIVATE:
                    // Low word of wParam: 1 and 2 mean the window became active (by any means or by a
                    // click), and 0 means it became inactive. lParam is the handle of the other
                    // window involved, which may be zero.
                    int activationState = m2.WParam.ToInt32() & 0xFFFF;
                    // Any other low-word value raises neither event.
                    if(activationState == 1 || activationState == 2)
                        OnActivated(m2.LParam);
                    else if (activationState == 0)
                        OnDeactivated(m2.LParam);
                    break;
                case NativeMethods.WindowsMessages.WM_NCCALCSIZE:
                case NativeMethods.WindowsMessages.WM_SIZING:
                case NativeMethods.WindowsMessages.WM_MOVING:
                    OnWindowMoved();
                    break;
                case NativeMethods.WindowsMessages.WM_LBUTTONDOWN:
                    OnMouseDown(MouseButtons.Left, x, y, ref stopProcessing);
                    _xAtMouseDown = x;
                    _yAtMouseDown = y;
                    _doubleClicked = false;
                    _movedSinceMouseDown = false;
                    break;
                case NativeMethods.WindowsMessages.WM_LBUTTONUP:
                    // For a normal click the order is MouseDown, then Click and MouseClick, then
                    // MouseUp; after a drag or a double-click, only MouseUp fires.
                    if (!_movedSinceMouseDown && !_doubleClicked)
                    {
                        OnClick();
                        OnMouseClick(MouseButtons.Left, x, y, ref stopProcessing);
                    }
                    OnMouseUp(MouseButtons.Left, x, y, ref stopProcessing);
                    break;
                // In the usual sequence of down, up, double-click, up, this message is reported as
                // a second MouseDown followed by DoubleClick and MouseDoubleClick. The down point
                // is not updated, so drag checks still measure from the first down.
                case NativeMethods.WindowsMessages.WM_LBUTTONDBLCLK:
                    OnMouseDown(MouseButtons.Left, x, y, ref stopProcessing);
                    OnDoubleClick();
                    OnMouseDoubleClick(MouseButtons.Left, x, y);
                    _doubleClicked = true;
                    _movedSinceMouseDown = false;
                    break;
                // The right-button cases follow the same rules as the left-button cases above.
                case NativeMethods.WindowsMessages.WM_RBUTTONDOWN:
                    OnMouseDown(MouseButtons.Right, x, y, ref stopProcessing);
                    _xAtMouseDown = x;
                    _yAtMouseDown = y;
                    _doubleClicked = false;
                    _movedSinceMouseDown = false;
                    break;
                case NativeMethods.WindowsMessages.WM_RBUTTONUP:
                    if (!_movedSinceMouseDown && !_doubleClicked)
                    {
                        OnClick();
                        OnMouseClick(MouseButtons.Right, x, y, ref stopProcessing);
                    }
                    OnMouseUp(MouseButtons.Right, x, y, ref stopProcessing);
                    break;
                case NativeMethods.WindowsMessages.WM_RBUTTONDBLCLK:
                    OnMouseDown(MouseButtons.Right, x, y, ref stopProcessing);
                    OnDoubleClick();
                    OnMouseDoubleClick(MouseButtons.Right, x, y);
                    _doubleClicked = true;
                    _movedSinceMouseDown = false;
                    break;
                // The middle-button cases also follow those rules but, unlike left and right, get
                // no pre events.
                case NativeMethods.WindowsMessages.WM_MBUTTONDOWN:
                    OnMouseDown(MouseButtons.Middle, x, y, ref stopProcessing);
                    _xAtMouseDown = x;
                    _yAtMouseDown = y;
                    _doubleClicked = false;
                    _movedSinceMouseDown = false;
                    break;
                case NativeMethods.WindowsMessages.WM_MBUTTONUP:
                    if (!_movedSinceMouseDown && !_doubleClicked)
                    {
                        OnClick();
                        OnMouseClick(MouseButtons.Middle, x, y, ref stopProcessing);
                    }
                    OnMouseUp(MouseButtons.Middle, x, y, ref stopProcessing);
                    break;
                case NativeMethods.WindowsMessages.WM_MBUTTONDBLCLK:
                    OnMouseDown(MouseButtons.Middle, x, y, ref stopProcessing);
                    OnDoubleClick();
                    OnMouseDoubleClick(MouseButtons.Middle, x, y);
                    _doubleClicked = true;
                    _movedSinceMouseDown = false;
                    break;
                // Every move message raises MouseMove with MouseButtons.None, even while a button
                // is held down.
                case NativeMethods.WindowsMessages.WM_MOUSEFIRST:
                    if (!_movedSinceMouseDown)
                    {
                        // Example: after a down at (100, 50), a move to (101, 51) leaves the flag
                        // clear because both differences are 1, and a move to (102, 50) sets it.
                        // The check stops once the flag is set, until the next down.
                        if (Math.Abs(x - _xAtMouseDown) > 1 || Math.Abs(y - _yAtMouseDown) > 1)
                            _movedSinceMouseDown = true;
                    }
                    OnMouseMove(x, y);
                    break;
            }

        }

        /// <summary>
        /// Routing through the On methods lets subclasses that override them see the processor's
        /// key events as well.
        /// </summary>
        void _kbProcessor_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        private void _kbProcessor_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPressed(e);
        }

        void _kbProcessor_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }
    }
}
