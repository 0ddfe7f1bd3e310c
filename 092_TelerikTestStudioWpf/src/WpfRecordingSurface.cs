/*
 * Records user actions in a WPF window as XAML commands. Mouse events arrive in screen coordinates
 * through OnMouseDown, OnMouseUp, OnMouseClick and OnMouseMove. They are mapped to the window's
 * client area and become MouseDown, Click, DoubleClick and DragDrop commands raised through
 * XamlCommand, while key and text input come from WPF preview events on the window's root visual.
 * Typed text is gathered per focused element and flushed as one SetText command after a 500 ms
 * pause, when text goes to another element, or before a mouse press or click. Click commands are
 * raised pending, then confirmed by the click handler or aborted by mouse up on a drag; Start
 * hooks the events and Shutdown removes them.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Input;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Xaml;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Window = ArtOfTest.Common.Win32.Window;
using UIElement = System.Windows.UIElement;
using Keyboard = System.Windows.Input.Keyboard;
using Mouse = ArtOfTest.WebAii.Win32.Mouse;
using Keys = System.Windows.Forms.Keys;
using Message = System.Windows.Forms.Message;
using SystemInformation = System.Windows.Forms.SystemInformation;
using POINT = ArtOfTest.Common.Win32.POINT;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;

namespace Telerik.TestStudio.Wpf
{
    partial class WpfRecordingSurface : IRecordingSurface
    {
        /// <summary>
        /// Owner that supplies the recording flag, the host used to confirm or abort pending steps,
        /// the translation manager and the overlay draw surface.
        /// </summary>
        private WpfRecordingSurfaceManager _manager;
        /// <summary>
        /// Handle of the window under recording; screen points are converted to its client
        /// coordinates before hit testing.
        /// </summary>
        private IntPtr _hwnd;

        /// <summary>
        /// Automation view of the target window, used to find elements by Uid, hit test and read
        /// the window rectangle.
        /// </summary>
        private RecordingWindow _recordingTarget;
        /// <summary>
        /// Wrapper on the same handle that delivers raw window messages; only WM_ACTIVATE is acted
        /// on.
        /// </summary>
        private Window _eventTarget;

        /// <summary>
        /// Time and client point of the previous mouse press, compared with the next press to count
        /// double clicks; MinValue makes the first press count as a single click.
        /// </summary>
        DateTime _lastClickTime = DateTime.MinValue;
        Point _lastClickPoint = Point.Empty;

        /// <summary>
        /// Element under the last press, kept until mouse up so a drag can use it as its source.
        /// Null means the press found no element.
        /// </summary>
        ArtOfTest.WebAii.Silverlight.FrameworkElement _dragDropInitialTarget;
        /// <summary>
        /// Client point of the last press, or Point.Empty when the press found no element; mouse up
        /// only tests for a drag when it is not empty.
        /// </summary>
        Point _mouseDownPoint;
        /// <summary>
        /// Press point relative to the top-left corner of the pressed element. Example: an element
        /// at Left 50, Top 30 pressed at (65, 42) gives (15, 12).
        /// </summary>
        Point _dragDropInitialOffset;
        Rectangle _mouseDownRect;

        /// <summary>
        /// Number of presses in the current run of nearby, quick presses; exactly 2 marks a double
        /// click.
        /// </summary>
        int _clickCount;
        /// <summary>
        /// MouseMove is raised by OnMouseMove with the hit-test result; XamlCommand is raised for
        /// every recorded step.
        /// </summary>
        public event EventHandler<SilverlightMouseMovedEventArgs> MouseMove;
        public event EventHandler<XamlCommandEventArgs> XamlCommand;

        HwndSource _recordingTargetSource;
        /// <summary>
        /// Root visual whose preview events Start hooks and Shutdown unhooks; null when the handle
        /// is not a WPF source with a UIElement root.
        /// </summary>
        UIElement _recordingTargetRoot;

        /// <summary>
        /// Typed-text state shared by the UI thread and the timer callback; these fields are read
        /// and written under _setTextRecordingLock.
        /// </summary>
        bool _recordingText = false;
        StringBuilder _textWIP = new StringBuilder();
        ArtOfTest.WebAii.Silverlight.FrameworkElement _textRecordingTarget;
        /// <summary>
        /// Quiet period after the last character before the typed text is flushed as a SetText
        /// command; each new character restarts it.
        /// </summary>
        int _slSetTextTimerInterval = 500; //half second
        object _setTextRecordingLock = new object();
        /// <summary>
        /// One-shot timer created without a due time, so it stays idle until the first character
        /// arrives.
        /// </summary>
        System.Threading.Timer _setTextTimer;

        /// <summary>
        /// Both wrappers are built over the same handle; nothing is hooked until Start.
        /// </summary>
        internal WpfRecordingSurface(WpfRecordingSurfaceManager ownerManager, IntPtr targetHwnd)
        {
            _manager = ownerManager;
            _hwnd = targetHwnd;
            _eventTarget = new Window(_hwnd);
            _recordingTarget = new RecordingWindow(_hwnd);
            _setTextTimer = new System.Threading.Timer(_setTextTimerCallback);
        }

        /// <summary>
        /// Hooks window messages and attaches the native recorder window, then WPF keyboard and
        /// text preview events when a WPF root is found. Without one, only mouse input arriving
        /// through the OnMouse methods is recorded. Dialog listening starts last.
        /// </summary>
        public void Start()
        {
            _eventTarget.WindowsMessageReceived += new EventHandler<ArtOfTest.Common.Win32.WindowsMessageEventArgs>(_eventTarget_WindowsMessageReceived);
            RecorderNativeWindow.AttachTo(_eventTarget, _manager);

            // FromHwnd returns null for a handle not owned by a WPF HwndSource in this process,
            // which skips the keyboard hooks below.
            _recordingTargetSource = HwndSource.FromHwnd(_recordingTarget.Window.Handle);

            if (_recordingTargetSource != null)
            {
                _recordingTargetRoot = _recordingTargetSource.RootVisual as UIElement;
                if (_recordingTargetRoot != null)
                {
                    _recordingTargetRoot.PreviewKeyDown += new KeyEventHandler(_recordingTargetRoot_PreviewKeyDown);
                    _recordingTargetRoot.PreviewKeyUp += new KeyEventHandler(_recordingTargetRoot_PreviewKeyUp);
                    _recordingTargetRoot.PreviewTextInput += new TextCompositionEventHandler(_recordingTargetRoot_PreviewTextInput);
                }
            }

            // The delegate is set before starting so dialogs found from the first moment are
            // recorded.
            DialogListener.AddDialogDelegate = DialogListener_AddDialogDelegate;
            DialogListener.Start(TechnologyType.Wpf);
        }

        // A dialog seen while recording becomes a dialog handling step, recorded as the manager records translations.
        void DialogListener_AddDialogDelegate(DialogHandlerDescriptor dialogDescriptor)
        {
            _manager.TranslationManager.InvokeRecordDescriptors(new ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor[] { dialogDescriptor });
        }

        /// <summary>
        /// When the window is activated, in any state other than becoming inactive, marks the
        /// recording window as active.
        /// </summary>
        void _eventTarget_WindowsMessageReceived(object sender, ArtOfTest.Common.Win32.WindowsMessageEventArgs e)
        {
            Message m = e.Message;
            if (m.Msg == (int)NativeMethods.WindowsMessages.WM_ACTIVATE)
            {
                // The low word of wParam holds the activation state; the higher bits are masked
                // off.
                int loWord = (int)(e.Message.WParam.ToInt64() & 0x0000FFFFL);
                if (loWord != 0 /* WA_INACTIVE */)
                {
                    RecordingWindow.SetActive();
                }
            }
        }

        /// <summary>
        /// Records a KeyDown against the focused element. The element is found by a Uid built from
        /// the focused UIElement's hash code. If the first search misses, the visual tree is
        /// refreshed once and the search repeated, and the key is dropped if it still fails.
        /// </summary>
        void _recordingTargetRoot_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TraceInfo.Recording.WriteLine("WpfRecordingSurface KeyDown");

            if (ShouldIgnoreKey(e.Key)) return;

            UIElement focused = Keyboard.FocusedElement as UIElement;
            if (focused == null)
            {
                TraceInfo.Recording.WriteLine("Got KeyDown but focused control is not a UIElement");
                return;
            }

            ArtOfTest.WebAii.Silverlight.FrameworkElement focusedItem = RecordingWindow.Find.ByExpression(new XamlFindExpression(string.Format("Uid={0}", focused.GetHashCode())));
            if (focusedItem == null)
            {
                //Ensure visual tree is current. 
                RecordingWindow.EnsureStateIsCurrent();
                focusedItem = RecordingWindow.Find.ByExpression(new XamlFindExpression(string.Format("Uid={0}", focused.GetHashCode())));
            }

            if (focusedItem == null)
            {
                TraceInfo.Recording.WriteLine("Unable to find focused element by Uid");
                return;
            }

            // The WPF key is turned into a Win32 virtual-key code and carried as a Windows Forms
            // Keys value.
            Keys k = (Keys)KeyInterop.VirtualKeyFromKey(e.Key);
            OnXamlCommand(new XamlCommandEventArgs(XamlCapturedCommand.CommandKind.KeyDown, focusedItem, k));
        }

        /// <summary>
        /// Same lookup and single retry as the key-down handler, raising a KeyUp command instead.
        /// </summary>
        void _recordingTargetRoot_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            TraceInfo.Recording.WriteLine("WpfRecordingSurface KeyUp");

            if (ShouldIgnoreKey(e.Key)) return;

            UIElement focused = Keyboard.FocusedElement as UIElement;
            if (focused == null)
            {
                TraceInfo.Recording.WriteLine("Got KeyDown but focused control is not a UIElement");
                return;
            }

            ArtOfTest.WebAii.Silverlight.FrameworkElement focusedItem = RecordingWindow.Find.ByExpression(new XamlFindExpression(string.Format("Uid={0}", focused.GetHashCode())));
            if (focusedItem == null)
            {
                //Ensure visual tree is current. 
                RecordingWindow.EnsureStateIsCurrent();
                focusedItem = RecordingWindow.Find.ByExpression(new XamlFindExpression(string.Format("Uid={0}", focused.GetHashCode())));
            }

            if (focusedItem == null)
            {
                TraceInfo.Recording.WriteLine("Unable to find focused element by Uid");
                return;
            }

            Keys k = (Keys)KeyInterop.VirtualKeyFromKey(e.Key);
            OnXamlCommand(new XamlCommandEventArgs(XamlCapturedCommand.CommandKind.KeyUp, focusedItem, k));
        }

        /// <summary>
        /// Keys listed here produce no KeyDown or KeyUp command; text input is handled separately
        /// and is not affected.
        /// </summary>
        bool ShouldIgnoreKey(Key k)
        {
            //Ignore paused keys, these toggle states in the app and could get stuck if recording 
            //started in the middle
            if (k == Key.Scroll || k == Key.Pause || k == Key.Snapshot) return true;
            return false;
        }

        /// <summary>
        /// Collects typed characters for the element that received them. Empty composition text is
        /// ignored.
        /// </summary>
        void _recordingTargetRoot_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TraceInfo.Recording.WriteLine("WpfRecordingSurface TextInput");
            if(!string.IsNullOrEmpty(e.Text))
            {
                UIElement focused = e.OriginalSource as UIElement;
                // A character for a different element than the one being typed into flushes the
                // earlier text first, so each SetText belongs to one element.
                // FinishSetTextRecording takes the lock itself, so it is called before the lock
                // here.
                if(_textRecordingTarget != null &&
                    _textRecordingTarget.Uid != focused.GetHashCode().ToString())
                {
                    FinishSetTextRecording();
                }

                // Lookup and buffer update run under the lock because the timer callback may flush
                // from a thread-pool thread at the same time.
                lock(_setTextRecordingLock)
                {
                    _textRecordingTarget = _recordingTarget.Find.ByExpression(new XamlFindExpression("Uid=" + focused.GetHashCode()));

                    if(_textRecordingTarget == null)
                    {
                        //Ensure visual tree is current. 
                        RecordingWindow.EnsureStateIsCurrent();

                        //Send app refreshed to grab an updated copy of the visual tree
                        OnAppRefreshed(_recordingTarget);

                        _textRecordingTarget = _recordingTarget.Find.ByExpression(new XamlFindExpression("Uid=" + focused.GetHashCode()));
                    }

                    if(_textRecordingTarget != null)
                    {
                        // Marks that there is text to flush; characters for an element that can't
                        // be found are not buffered.
                        _recordingText = true;
                        _textWIP.Append(e.Text);
                    }
                }

                if (_textRecordingTarget != null)
                {
                    // Restarts the one-shot countdown: 500 ms due time, period -1 meaning no
                    // repeat. Example: characters at 0 ms and 300 ms flush at about 800 ms.
                    _setTextTimer.Change(_slSetTextTimerInterval, -1);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread once typing has paused for the full interval.
        /// </summary>
        void _setTextTimerCallback(object state)
        {
            FinishSetTextRecording();
        }

        /// <summary>
        /// Flushes the typed-text state. Under the lock it copies the flag and target, then clears
        /// the buffer, target and flag and stops the timer, so a second call with nothing buffered
        /// raises nothing. Outside the lock, while recording, it raises one SetText command.
        /// </summary>
        void FinishSetTextRecording()
        {
            bool recordingText;
            string text = null;
            IFrameworkElement target;

            lock (_setTextRecordingLock)
            {
                if (_textWIP != null)
                {
                    text = _textWIP.ToString(); 
                }
                else
                {
                    text = string.Empty;    
                }

                recordingText = _recordingText;
                // The target is converted to its most specific subtype so the reflection below can
                // see properties such as Text or Password.
                target = _textRecordingTarget == null ? null : _textRecordingTarget.AsMostSpecificSubtype();
                _textRecordingTarget = null;
                _textWIP.Length = 0;
                _setTextTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _recordingText = false;
            }

            if(recordingText && _manager.IsRecording)
            {
                // The buffered keystrokes are discarded here; the recorded value is the element's
                // current Text, else its Password, else the empty string.
                text = string.Empty;
                TraceInfo.TraceNullOrNot(target, "focused element");
                if (target.GetType().GetProperty("Text") != null)
                {
                    TraceInfo.Recording.WriteLine("Found Text property on focused element");
                    text = (string)target.GetType().GetProperty("Text").GetValue(target, null);
                }
                else if (target.GetType().GetProperty("Password") != null)
                {
                    TraceInfo.Recording.WriteLine("Found Password property on focused element");
                    text = (string)target.GetType().GetProperty("Password").GetValue(target, null);
                }

                TraceInfo.Recording.WriteLine("Firing SetText event");

                // The same string is passed for both text arguments of the command.
                XamlCommandEventArgs settextcommand = new XamlCommandEventArgs(XamlCapturedCommand.CommandKind.SetText, target, text, text);
                OnXamlCommand(settextcommand);

            }
        }

        /// <summary>
        /// Reverses Start: dialog listening stops first, then the message and WPF preview handlers
        /// are removed. Removing with new delegate instances works because delegates compare equal
        /// by target and method.
        /// </summary>
        public void Shutdown()
        {
            DialogListener.Stop();
            DialogListener.AddDialogDelegate = null;

            _eventTarget.WindowsMessageReceived -= new EventHandler<ArtOfTest.Common.Win32.WindowsMessageEventArgs>(_eventTarget_WindowsMessageReceived);
            _eventTarget.DetachWrappedWindow();

            if (_recordingTargetRoot != null)
            {
                _recordingTargetRoot.PreviewKeyDown -= new KeyEventHandler(_recordingTargetRoot_PreviewKeyDown);
                _recordingTargetRoot.PreviewKeyUp -= new KeyEventHandler(_recordingTargetRoot_PreviewKeyUp);
                _recordingTargetRoot.PreviewTextInput -= new TextCompositionEventHandler(_recordingTargetRoot_PreviewTextInput);

                _recordingTargetRoot = null;
            }

            if (_recordingTargetSource != null)
            {
                _recordingTargetSource = null;
            }
        }

        /// <summary>
        /// Counts of presses and releases seen. A release is handled only while it has an unmatched
        /// press (up count below down count), and it increments the up count when handled.
        /// </summary>
        int _mouseUpCount = 0;
        int _mouseDownCount = 0;

        /// <summary>
        /// Confirms the Click or DoubleClick that the matching press raised as pending. It runs
        /// only while a press is unmatched by a release, and it flushes any typed text first.
        /// </summary>
        void _eventTarget_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int mouseUp = _mouseUpCount;
            int mouseDown = _mouseDownCount;

            //Don't send click if it belongs to a drag&drop
            if (mouseUp >= mouseDown)
            {
                return;
            }

            // These arguments capture the client point, button and current modifier keys, and give
            // access to the element under the point.
            RecordedXamlMouseEventArgs args = new RecordedXamlMouseEventArgs(_recordingTarget, e.X, e.Y, e.Button, System.Windows.Forms.Control.ModifierKeys);

            if (!_manager.IsRecording)
            {
                return;
            }

            DateTime eventTime = DateTime.Now;

            FinishSetTextRecording();

            ArtOfTest.WebAii.Silverlight.FrameworkElement target = args.GetTarget();
            // With neither a current target nor a pressed element there is no step to confirm, so
            // nothing happens.
            if (target == null && _dragDropInitialTarget == null)
            {
                TraceInfo.Recording.WriteLine("Received click on unknown element..");
                return;
            }
            if (target != null && target.Equals(_dragDropInitialTarget)) //Equals comparision to compare Uid's rather than references
            {
                _manager.Host.ConfirmPendingRecord();
            }
            else
            {

                TraceInfo.Recording.WriteLine("Mouse click target different from mousedown target; confirming recording against mousedown target");
                // Either way the pending step from the press is confirmed; only the trace text
                // differs.
                _manager.Host.ConfirmPendingRecord();
            }
        }

        /// <summary>
        /// Handles a press. It counts the press even when not recording, flushes typed text,
        /// decides single versus double click, and stores the pressed element and offset. It raises
        /// a MouseDown command, then a Click or DoubleClick that waits for the click handler to
        /// confirm it or for a drag to abort it.
        /// </summary>
        void _eventTarget_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Interlocked.Increment(ref _mouseDownCount);
            RecordedXamlMouseEventArgs args = new RecordedXamlMouseEventArgs(_recordingTarget, e.X, e.Y, e.Button, System.Windows.Forms.Control.ModifierKeys);

            if (!_manager.IsRecording)
            {
                return;
            }

            FinishSetTextRecording();

            bool isDoubleClick = false;
            DateTime eventTime = DateTime.Now;
            // Example with a 500 ms double-click time and a 4 by 4 size: presses at (100, 100)
            // then (102, 101) 200 ms apart give a count of 2 and a DoubleClick; a third quick
            // press nearby gives 3, recorded as a plain Click.
            double clickDelta = (eventTime - _lastClickTime).TotalMilliseconds;
            if (clickDelta < SystemInformation.DoubleClickTime)
            {
                if (Math.Abs(e.X - _lastClickPoint.X) <= SystemInformation.DoubleClickSize.Width)
                {
                    if (Math.Abs(e.Y - _lastClickPoint.Y) <= SystemInformation.DoubleClickSize.Height)
                    {
                        _clickCount++;
                    }
                    else
                    {
                        _clickCount = 1;
                    }
                }
                else
                {
                    _clickCount = 1;
                }
            }
            else
            {
                _clickCount = 1;
            }

            if (_clickCount == 2)
            {
                isDoubleClick = true;
            }

            // Stored on every press, so each press is compared with the one before it, not with
            // the first of the run.
            _lastClickTime = eventTime;
            _lastClickPoint = new Point(e.X, e.Y);

            _mouseDownPoint = new Point(args.X, args.Y);
            _dragDropInitialTarget = args.GetTarget();
            // With no element under the press, the point is cleared so the coming release cannot
            // record a drag.
            if (_dragDropInitialTarget == null)
            {
                _mouseDownPoint = Point.Empty;
                return;
            }

            //Send app refreshed event if element identification has refreshed visual tree
            if (args.RefreshedVisualTree)
            {
                OnAppRefreshed(args.App);
            }

            // Getting the bounds asks the application, which throws if the element is gone; that
            // ends the press without a command.
            Rectangle targetRect = new Rectangle();
            try
            {
                targetRect = Rectangle.Round(_dragDropInitialTarget.GetRectangle());
                _dragDropInitialOffset = new Point(args.X - targetRect.Left, args.Y - targetRect.Top);
                _mouseDownRect = targetRect;
            }
            catch (ExecuteSilverlightCommandException)
            {
                //Check that element still exists
                _dragDropInitialTarget = null;
                _mouseDownPoint = Point.Empty;
                return;
            }

            // The MouseDown command carries the offset and modifiers but no confirmation flag.
            XamlCommandEventArgs commandArgs = new XamlCommandEventArgs(XamlCapturedCommand.CommandKind.MouseDown, _dragDropInitialTarget, args.Button);
            commandArgs.Offset1 = _dragDropInitialOffset;
            commandArgs.Keys = args.ModifierKeys;
            OnXamlCommand(commandArgs);

            if (isDoubleClick)
            {
                commandArgs = new XamlCommandEventArgs(XamlCapturedCommand.CommandKind.DoubleClick, _dragDropInitialTarget, args.Button);
            }
            else
            {
                commandArgs = new XamlCommandEventArgs(XamlCapturedCommand.CommandKind.Click, _dragDropInitialTarget, args.Button);
            }

            commandArgs.Offset1 = _dragDropInitialOffset;
            commandArgs.Keys = args.ModifierKeys;
            // Left pending until the click confirms it or a drag aborts it.
            commandArgs.RequiresConfirmation = true;

            OnXamlCommand(commandArgs);
        }

        public event EventHandler<ArtOfTest.Common.GenericEventArgs<IApplication>> AppRefreshed;
        /// <summary>
        /// Lets listeners reload their view after element lookup refreshed the visual tree.
        /// </summary>
        void OnAppRefreshed(IApplication app)
        {
            if (AppRefreshed != null)
            {
                AppRefreshed(this, new ArtOfTest.Common.GenericEventArgs<IApplication>(app));
            }
        }

        /// <summary>
        /// Handles a release; a release with no unmatched press is dropped. If the press found an
        /// element and the pointer moved more than 1 pixel on either axis, the pending click is
        /// aborted and a DragDrop command runs from the pressed element to the one under the
        /// release point. The press state is cleared either way.
        /// </summary>
        void _eventTarget_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int mouseUp = _mouseUpCount;
            int mouseDown = _mouseDownCount;

            //Don't send click if it belongs to a drag&drop
            if (mouseUp >= mouseDown)
            {
                return;    
            }

            Interlocked.Increment(ref _mouseUpCount);
            RecordedXamlMouseEventArgs args = new RecordedXamlMouseEventArgs(_recordingTarget, e.X, e.Y, e.Button); ;

            if (!_manager.IsRecording)
            {
                TraceInfo.Recording.WriteLine("Ignored: recording is disabled");
                return;
            }

            Point up = new Point(args.X, args.Y);

            DateTime eventTime = DateTime.Now;

            if (_mouseDownPoint != Point.Empty)
            {
                // Example: press at (10, 10) and release at (12, 10) moves 2 on X and records a
                // drag; release at (11, 11) stays within 1 pixel and the pending click stands.
                if (Math.Abs(_mouseDownPoint.X - up.X) > 1 || Math.Abs(_mouseDownPoint.Y - up.Y) > 1)
                {
                    _manager.Host.AbortPendingRecord();

                    XamlCommandEventArgs commandArgs = new XamlCommandEventArgs(XamlCapturedCommand.CommandKind.DragDrop,
                        _dragDropInitialTarget, args.Button);

                    commandArgs.Target2 = args.GetTarget();
                    if (commandArgs.Target2 == null)
                    {
                        //Maybe the element has moved? Just drag into the Silverlight rootVisual then. 
                        //This is only used for visualization purposes.
                        TraceInfo.Recording.WriteLine("Unable to determine mouseup target; recording drag against application visual tree root");
                        commandArgs.Target2 = args.App.VisualTree.Root;
                        // Because the root is only a fallback, the in-app mouse check is turned
                        // off for this command.
                        commandArgs.ValidateMouseInApp = false;
                    }

                    // Origin and destination are the client points of the press and the release.
                    commandArgs.OriginPoint = new Point(_mouseDownPoint.X, _mouseDownPoint.Y);
                    commandArgs.DestinationPoint = new Point(args.X, args.Y);
                    commandArgs.Keys = args.ModifierKeys;

                    //Send app refreshed event if element identification has refreshed visual tree
                    if (args.RefreshedVisualTree)
                    {
                        TraceInfo.Recording.WriteLine("Element identification refreshed visual tree; updating translators");
                        OnAppRefreshed(args.App);
                    }

                    if (commandArgs.Target2 != null)
                    {
                        Rectangle originTarget = commandArgs.Target2.GetIntRectangle();
                        // The destination offset is relative to the release target's top-left
                        // corner, just as the source offset is relative to the pressed element.
                        Point dragDest = new Point(args.X - originTarget.Left, args.Y - originTarget.Top);
                        commandArgs.Offset1 = _dragDropInitialOffset;
                        commandArgs.Offset2 = dragDest;
                    }

                    // The window rectangle and release point, measured from the top-left corner,
                    // are attached to the drag command.
                    ArtOfTest.Common.Design.DragDropWindowData wd = new ArtOfTest.Common.Design.DragDropWindowData(_recordingTarget.Window.Rectangle, new Point(args.X, args.Y), OffsetReference.TopLeftCorner);
                    commandArgs.WindowData = wd;

                    OnXamlCommand(commandArgs);
                }
                // Reset after every release that followed a recorded press, drag or not, so the
                // next release needs a new press.
                _mouseDownPoint = Point.Empty;
                _dragDropInitialTarget = null;
                _dragDropInitialOffset = Point.Empty;
                _mouseDownRect = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Raises XamlCommand when there are subscribers; handlers run synchronously on the
        /// caller's thread, which is the timer thread for flushed text.
        /// </summary>
        void OnXamlCommand(XamlCommandEventArgs args)
        {
            if (XamlCommand != null)
            {
                XamlCommand(this, args);
            }
        }

        /// <summary>
        /// Takes a screen point. The overlay draw surface is kept topmost while mouse freeze mode
        /// is on or the window under the pointer has style bit 0x80000000 set, and not topmost
        /// otherwise, changing only while visible. The client point is then hit-tested, and the
        /// mapped rectangle and result are reported as text.
        /// </summary>
        public void OnMouseMove(int x, int y)
        {
            POINT pt = new POINT() { x = x, y = y };
            NativeMethods.User32.ScreenToClient(_hwnd, ref pt);

            // WindowFromPoint gets the original screen point, not the converted client point.
            IntPtr wHandle = NativeMethods.User32.WindowFromPoint(new POINT() { x = x, y = y });
            uint style = (uint)NativeMethods.User32.GetWindowLong(wHandle, NativeMethods.User32.GWL_STYLE);
            if ((Mouse.FreezeMode == true) || ((style & 0x80000000u) != 0))
            {
                if (!_manager.OverlayDrawSurface.Surface.Topmost && _manager.OverlayDrawSurface.Surface.IsVisible)
                {
                    _manager.OverlayDrawSurface.Surface.Topmost = true;
                }
            }
            else
            {
                if (_manager.OverlayDrawSurface.Surface.IsVisible && _manager.OverlayDrawSurface.Surface.Topmost)
                {
                    _manager.OverlayDrawSurface.Surface.Topmost = false;
                }
            }

            if (MouseMove != null)
            {
                Rectangle mappedRect;
                int mapResult = _recordingTarget.HitTest(new Point(pt.x, pt.y), out mappedRect);
                MouseMove(this, new SilverlightMouseMovedEventArgs(mappedRect, mapResult.ToString()));
            }
        }

        /// <summary>
        /// Converts the screen point to client coordinates and forwards it as a press with a click
        /// count of 0 and no sender.
        /// </summary>
        public void OnMouseDown(int x, int y, System.Windows.Forms.MouseButtons button)
        {
            POINT pt = new POINT() { x = x, y = y };
            NativeMethods.User32.ScreenToClient(_hwnd, ref pt);
            _eventTarget_MouseDown(null, new System.Windows.Forms.MouseEventArgs(button, 0, pt.x, pt.y, 0));
        }

        /// <summary>
        /// Same conversion, forwarded to the release handler.
        /// </summary>
        public void OnMouseUp(int x, int y, System.Windows.Forms.MouseButtons button)
        {
            POINT pt = new POINT() { x = x, y = y };
            NativeMethods.User32.ScreenToClient(_hwnd, ref pt);
            _eventTarget_MouseUp(null, new System.Windows.Forms.MouseEventArgs(button, 0, pt.x, pt.y, 0));
        }

        /// <summary>
        /// Same conversion, forwarded to the click handler with a click count of 1.
        /// </summary>
        public void OnMouseClick(int x, int y, System.Windows.Forms.MouseButtons button)
        {
            POINT pt = new POINT() { x = x, y = y };
            NativeMethods.User32.ScreenToClient(_hwnd, ref pt);
            _eventTarget_MouseClick(null, new System.Windows.Forms.MouseEventArgs(button, 1, pt.x, pt.y, 0));
        }

        public RecordingWindow RecordingWindow
        {
            get { return _recordingTarget; }
        }

        /// <summary>
        /// Element lookup by point is not offered by this surface; callers get
        /// NotSupportedException.
        /// </summary>
        public ITargetElement GetElementFromPoint(Point p)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Also unsupported; it always throws.
        /// </summary>
        public ITargetElement InitializeProxy(ITargetElement proxy)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The same object as RecordingWindow, exposed through the host interface.
        /// </summary>
        public ArtOfTest.Common.IAutomationHost RecordingTarget
        {
            get { return _recordingTarget; }
        }
    }
}
