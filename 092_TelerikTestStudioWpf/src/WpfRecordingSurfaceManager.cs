/*
 * Binds a recorder to one WPF target window and turns what happens there into recorded steps,
 * highlights and verifications. The constructor builds a WPF-only translation manager and its
 * match cache. Bind then creates the overlay and the recording surface, starts the cache against
 * the surface's target, wires up the floating recorder, and joins a static mouse hook. UnBind
 * undoes this in reverse. The hook and its reference count are static, so every bound instance
 * shares one hook. Each instance still subscribes its own handler and filters messages against its
 * own window. Freeze mode and an open modal window both pause hook processing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design;
using System.Windows.Media.Animation;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.MenuApplications;
using ArtOfTest.Common.Surface;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.TestingFramework.Wpf;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using System.Windows.Forms;
using VisualTreeHost = ArtOfTest.WebAii.Xaml.VisualTreeHost;
using Point = System.Drawing.Point;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using System.Windows.Media;
using ArtOfTest.WebAii.Xaml;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// Recording manager for WPF targets. It uses the floating recorder as its UI thread and the
    /// base class for translation, overlay drawing and element lookup.
    /// </summary>
    internal class WpfRecordingSurfaceManager :
        RecordingSurfaceManagerBase,
        ArtOfTest.Common.Design.UI.RecordingSurface.IRecordingManager
    {
        /// <summary>
        /// Number of instances currently bound. It is read and written only under s_mouseHookLock;
        /// the hook is installed when the count goes from 0 to 1 and uninstalled when it goes from
        /// 1 to 0.
        /// </summary>
        private static int s_hookRefCount = 0;
        private static object s_mouseHookLock = new object();
        /// <summary>
        /// Shared across all instances. It is installed for the thread of whichever window was
        /// bound first, and later instances attach their handlers to that same hook.
        /// </summary>
        private static LocalWindowsHook s_mouseMoveHook = null;

        //identifier for service consumer
        private int _hostId;
        /// <summary>
        /// Set in Bind. It is used to find the hook thread, to filter hook messages, to bind the
        /// floating recorder and as ParentHandle.
        /// </summary>
        private IntPtr _targetHwnd;
        private WpfRecordingSurface _recordingSurface;
        /// <summary>
        /// Changed only by the floating recorder's ToggleRecording event. The IsRecording setter
        /// asks the floating recorder to toggle and does not write this field itself.
        /// </summary>
        private bool _recording = false;

        /// <summary>
        /// Guards the lazy creation of the highlight strategy.
        /// </summary>
        private object _lazyLock;

        HighlightStrategy _highlightStrategy = null;

        /// <summary>
        /// While true, the hook handler ignores every mouse message.
        /// </summary>
        private bool _freezeModeEnabled = false;
        /// <summary>
        /// True while the sentence verification UI is being shown, so that hook messages are
        /// ignored during that time.
        /// </summary>
        private bool _modalWindowOpen = false;

        /// <summary>
        /// Screen position of the last left or right button press. It is compared with later moves
        /// to tell a click from a drag.
        /// </summary>
        System.Drawing.Point _mouseDownPoint = Point.Empty;
        /// <summary>
        /// Reset on each button press. A release only counts as a click while this is still false.
        /// </summary>
        private bool _movedSinceMouseDown;

        /// <summary>
        /// The translation manager must exist before the match cache, because the cache is built on
        /// top of it. The cache is created here but only started in Bind, once a recording target
        /// exists.
        /// </summary>
        public WpfRecordingSurfaceManager(ArtOfTest.WebAii.Design.RecordingSurfaceType type, ArtOfTest.Common.Design.UI.RecordingSurface.IRecorderHost host, ArtOfTest.WebAii.Design.UserSettings settings)
            : base(type, host, settings)
        {
            _lazyLock = new object();

            _floatingRecorder = new ArtOfTest.WebAii.Design.UI.RecordingSurface.FloatingRecorder(
                this, base.DomExplorer, ArtOfTest.WebAii.Design.RecordingSurfaceType.Wpf);

            // Translator groups the host reports as disabled are switched off before the
            // RecordDescriptors handler is attached.
            base.TranslationManager = base.SynchronizeTranslatorGroups(CreateTranslationManager(), host.GetDisabledTranslatorGroupNames());
            base.TranslationManager.RecordDescriptors += new EventHandler<RecordDescriptorsEventArgs>(_translationManager_RecordDescriptors);
            // The cache only matches against the WPF intrinsic translator group.
            base.TranslatorMatchCache = new ArtOfTest.Common.Design.Translation.TranslatorsCache(
                base.TranslationManager, new List<Type> { typeof(WpfIntrinsicTranslatorGroup) });
        }

        /// <summary>
        /// Builds a manager keyed only by TechnologyType.Wpf: one match strategy, the WPF intrinsic
        /// translator group, and XamlIntrinsicTranslator in the pre-translator map. Elements of any
        /// other technology therefore have no entry.
        /// </summary>
        static internal TranslationManager CreateTranslationManager()
        {
            Dictionary<ArtOfTest.Common.TechnologyType, MatchTranslatorStrategy> strategies =
                    new Dictionary<ArtOfTest.Common.TechnologyType, MatchTranslatorStrategy>();
            strategies.Add(ArtOfTest.Common.TechnologyType.Wpf, new MatchTranslatorStrategy());

            Dictionary<ArtOfTest.Common.TechnologyType, ArtOfTest.Common.Design.Extensibility.TranslatorGroup> _translatorGroups =
                new Dictionary<ArtOfTest.Common.TechnologyType, TranslatorGroup>();
            _translatorGroups.Add(ArtOfTest.Common.TechnologyType.Wpf, new WpfIntrinsicTranslatorGroup());
            Dictionary<ArtOfTest.Common.TechnologyType, IActionTranslator> _preTranslators =
                new Dictionary<ArtOfTest.Common.TechnologyType, IActionTranslator>();
            _preTranslators.Add(ArtOfTest.Common.TechnologyType.Wpf, new XamlIntrinsicTranslator());

            return new TranslationManager(_translatorGroups, _preTranslators, strategies, false);
        }

        /// <summary>
        /// Descriptors raised by translation are added to the project with the shared flag false.
        /// </summary>
        private void _translationManager_RecordDescriptors(object sender, RecordDescriptorsEventArgs e)
        {
            // never force shared
            RecordDescriptorsInProject(false, e.Descriptors);
        }

        /// <summary>
        /// The set of active translators changed, so earlier matches are rerun with ForceMatch
        /// rather than just requested.
        /// </summary>
        private void _translationManager_GroupDisabled(object sender, EventArgs e)
        {
            base.TranslatorMatchCache.ForceMatch();
        }

        /// <summary>
        /// Same reason as for a disabled group: matches must be recomputed against the new
        /// translator set.
        /// </summary>
        private void _translationManager_GroupEnabled(object sender, EventArgs e)
        {
            base.TranslatorMatchCache.ForceMatch();
        }

        internal WpfRecordingSurface Recorder
        {
            get { return _recordingSurface; }
        }

        /// <summary>
        /// Order matters here. The overlay is created before the surface, the surface is started
        /// before the cache is given its RecordingTarget, and HookEvents runs last so hook messages
        /// cannot reach a null _recordingSurface.
        /// </summary>
        public override void Bind(IntPtr hwnd, object native, int hostId)
        {
            _targetHwnd = hwnd;
            // HostId returns this value as a string.
            _hostId = hostId;

            EnableSurface();

            _recordingSurface = new WpfRecordingSurface(this, hwnd);
            ((RecordingWindow)_recordingSurface.RecordingTarget).ManagedProxy.PublishKnownControlTypes(ArtOfTest.WebAii.Silverlight.FrameworkElement.GetKnownControlTypes(ArtOfTest.Common.TechnologyType.Wpf));

            _recordingSurface.Start();

            base.TranslationManager.GroupEnabled += new EventHandler<EventArgs>(_translationManager_GroupEnabled);
            base.TranslationManager.GroupDisabled += new EventHandler<EventArgs>(_translationManager_GroupDisabled);
            // The cache now matches against elements of the live recording target.
            base.TranslatorMatchCache.Start(_recordingSurface.RecordingTarget, true);

            // Highlight and recording toggles in the floating recorder drive IsHighlightEnabled
            // and _recording.
            _floatingRecorder.ToggleHighlightElement += new EventHandler<HighlightEventArgs>(_floatingRecorder_ToggleHighlightElement);
            _floatingRecorder.ToggleRecording += new EventHandler<ArtOfTest.Common.GenericEventArgs<bool>>(_floatingRecorder_ToggleRecording);
            _floatingRecorder.BindWpfWindow(new ArtOfTest.Common.Win32.Window(_targetHwnd));

            HookEvents();
        }

        /// <summary>
        /// Subscribes to surface events, then joins the shared mouse hook, creating and installing
        /// it if this is the first bound instance.
        /// </summary>
        private void HookEvents()
        {
            _recordingSurface.MouseMove += new EventHandler<SilverlightMouseMovedEventArgs>(_recordingSurface_MouseMove);
            _recordingSurface.XamlCommand += new EventHandler<XamlCommandEventArgs>(_recordingSurface_SilverlightCommand);
            _recordingSurface.AppRefreshed += new EventHandler<ArtOfTest.Common.GenericEventArgs<ArtOfTest.WebAii.Silverlight.IApplication>>(_recordingSurface_AppRefreshed);

            lock (s_mouseHookLock)
            {
                s_hookRefCount += 1;
                // Only the first instance installs the hook; the others only increment the count.
                if (s_hookRefCount == 1)
                {
                    s_mouseMoveHook = new LocalWindowsHook(NativeMethods.HookType.WH_MOUSE);
                    int pid;
                    // GetWindowThreadProcessId returns the id of the thread that owns the window.
                    // The process id is not used, and WH_MOUSE is installed for that thread only.
                    int tid = NativeMethods.User32.GetWindowThreadProcessId(_targetHwnd, out pid);
                    s_mouseMoveHook.Install(tid);
                }
            }

            // Subscribed outside the lock. Every instance adds its own handler, so each one
            // receives every message on the shared hook.
            s_mouseMoveHook.HookInvoked += s_mouseMoveHook_HookInvoked;
        }

        /// <summary>
        /// Converts raw hook mouse messages into down, up, click and move calls on the recording
        /// surface. The coordinates passed on are the screen coordinates from MOUSEHOOKSTRUCT.
        /// </summary>
        void s_mouseMoveHook_HookInvoked(object sender, HookEventArgs e)
        {
            if (CheckHighlightingPause())
                return;

            // Hook code 0 means the message is being processed normally, so lParam points to a
            // MOUSEHOOKSTRUCT.
            if (e.HookCode == 0 /* HC_ACTION */)
            {
                MOUSEHOOKSTRUCT msg = (MOUSEHOOKSTRUCT)Marshal.PtrToStructure(
                    e.lParam, typeof(MOUSEHOOKSTRUCT));

                // Finds the window under the pointer, which decides whether the message belongs to
                // this recording.
                HWND parentWindow = NativeMethods.User32.WindowFromPoint(msg.pt);

                // A message is dropped when the window under the pointer is not the target and is
                // either not a popup or has the dialog class "#32770". Messages over the target
                // itself, or over non-dialog popup windows, pass through.
                if (parentWindow != _targetHwnd && (0 == (NativeMethods.User32.GetWindowLong(parentWindow, NativeMethods.User32.GWL_STYLE) & unchecked((int)0x80000000 /* WS_POPUP */)) || "#32770" == parentWindow.ClassName))
                {
                    return;
                }

                // For a mouse hook, wParam carries the mouse message identifier.
                NativeMethods.WindowsMessages messageType = (NativeMethods.WindowsMessages)(e.wParam.ToInt32());

                switch (messageType)
                {
                    // left mouse button press/release
                    case NativeMethods.WindowsMessages.WM_LBUTTONDOWN:

                        // Stores the press point and clears the drag flag so the following moves
                        // are measured from here.
                        _mouseDownPoint = new Point(msg.pt.x, msg.pt.y);
                        _movedSinceMouseDown = false;
                        _recordingSurface.OnMouseDown(msg.pt.x, msg.pt.y, MouseButtons.Left);
                        break;
                    case NativeMethods.WindowsMessages.WM_LBUTTONUP:

                        // The click is reported before the up event, and only if the pointer
                        // stayed within the threshold since the press.
                        if (!_movedSinceMouseDown)
                        {
                            _recordingSurface.OnMouseClick(msg.pt.x, msg.pt.y, MouseButtons.Left);
                        }

                        _recordingSurface.OnMouseUp(msg.pt.x, msg.pt.y, MouseButtons.Left);
                        break;

                    case NativeMethods.WindowsMessages.WM_MOUSEMOVE:

                        // The threshold is half the system double-click rectangle, using integer
                        // division. For example, with a 4x4 size a move of more than 2 pixels on
                        // either axis marks a drag.
                        int dx = Math.Abs(_mouseDownPoint.X - msg.pt.x);
                        if (dx > SystemInformation.DoubleClickSize.Width / 2 || Math.Abs(_mouseDownPoint.Y - msg.pt.y) > SystemInformation.DoubleClickSize.Height / 2)
                            _movedSinceMouseDown = true;

                        _recordingSurface.OnMouseMove(msg.pt.x, msg.pt.y);
                        break;

                    // right mouse button press/release
                    case NativeMethods.WindowsMessages.WM_RBUTTONDOWN:
                        // Same handling as the left button: record the press point and reset the
                        // drag flag.
                        _mouseDownPoint = new Point(msg.pt.x, msg.pt.y);
                        _movedSinceMouseDown = false;
                        _recordingSurface.OnMouseDown(msg.pt.x, msg.pt.y, MouseButtons.Right);
                        break;
                    case NativeMethods.WindowsMessages.WM_RBUTTONUP:
                        // Same click-before-up rule as for the left button.
                        if (!_movedSinceMouseDown)
                        {
                            _recordingSurface.OnMouseClick(msg.pt.x, msg.pt.y, MouseButtons.Right);
                        }

                        _recordingSurface.OnMouseUp(msg.pt.x, msg.pt.y, MouseButtons.Right);
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the freeze state, which CheckHighlightingPause reads on every hook message.
        /// </summary>
        internal override void OnToggleFreezeMode(bool freezeModeEnabled)
        {
            _freezeModeEnabled = freezeModeEnabled;
        }

        /// <summary>
        /// True when hook messages should be ignored, either because freeze mode is on or because
        /// the verification UI is open.
        /// </summary>
        private bool CheckHighlightingPause()
        {
            return (_freezeModeEnabled || _modalWindowOpen);
        }

        /// <summary>
        /// Receives coordinates relative to the recording window's client area and converts them to
        /// screen coordinates, the same space the hook handler passes to OnMouseMove.
        /// </summary>
        internal override void FreezeModeMouseMove(int x, int y)
        {
            Point screenPoint = new Point(x, y);
            NativeMethods.User32.ClientToScreen(((VisualTreeHost)Recorder.RecordingWindow).Window.Handle, ref screenPoint);

            _recordingSurface.OnMouseMove(screenPoint.X, screenPoint.Y);
        }
       
        /// <summary>
        /// After an application refresh, a match is requested rather than forced, unlike when a
        /// translator group changes.
        /// </summary>
        private void _recordingSurface_AppRefreshed(object sender, ArtOfTest.Common.GenericEventArgs<IApplication> e)
        {
            base.TranslatorMatchCache.RequestMatch();
        }

        void _recordingSurface_SilverlightCommand(object sender, XamlCommandEventArgs e)
        {
            // XAML commands are translated only while recording; otherwise they are dropped.
            if (IsRecording)
            {
                CapturedCommand command = new XamlCapturedCommand(e);
                base.PerformTranslation(command);
            }
        }

        /// <summary>
        /// The only place _recording changes. The dialog listener runs for WPF exactly while
        /// recording is on.
        /// </summary>
        private void _floatingRecorder_ToggleRecording(object sender, ArtOfTest.Common.GenericEventArgs<bool> e)
        {
            _recording = e.Value;

            if (_recording)
            {
                DialogListener.Start(ArtOfTest.Common.TechnologyType.Wpf);
            }
            else
            {
                DialogListener.Stop();
            }
        }


        #region IRecordingManager Members
        /// <summary>
        /// Double-checked lazy creation: the second null test inside the lock stops two threads
        /// from each creating a strategy.
        /// </summary>
        private HighlightStrategy HighlightStrategy
        {
            get
            {
                if (_highlightStrategy == null)
                {
                    lock (_lazyLock)
                    {
                        if (_highlightStrategy == null)
                        {
                            _highlightStrategy = new WpfHighlightStrategy(this);
                        }
                    }
                }

                return _highlightStrategy;
            }
        }

        /// <summary>
        /// Highlights the element reported under the mouse, found by "Uid=" plus the event's
        /// HashCode. Nothing happens when highlighting is off or the event's rectangle is empty.
        /// </summary>
        private void _recordingSurface_MouseMove(object sender, SilverlightMouseMovedEventArgs e)
        {
            if (IsHighlightEnabled)
            {
                if (!e.Rectangle.IsEmpty)
                {
                    var element = ((ArtOfTest.Common.ISupportSearchHost)RecordingSurface.RecordingTarget).LocateInHost(new string[] { "Uid=" + e.HashCode });

                    // If the element is not found, the target's state may be out of date, so it is
                    // refreshed and the lookup is tried once more.
                    if (element == null)
                    {
                        RecordingSurface.RecordingTarget.EnsureStateIsCurrent();
                        element = ((ArtOfTest.Common.ISupportSearchHost)RecordingSurface.RecordingTarget).LocateInHost(new string[] { "Uid=" + e.HashCode });
                    }

                    // An element still missing after the refresh is skipped without highlighting.
                    if (element == null)
                        return;

                    HighlightTargetElements(e.Rectangle, element, null, HighlightStrategy);
                }
            }
        }

        void _floatingRecorder_ToggleHighlightElement(object sender, HighlightEventArgs e)
        {
            // The floating recorder's checkbox state becomes the highlight setting.
            IsHighlightEnabled = e.IsChecked;
        }

        #endregion

        #region Surface Enabling

        /// <summary>
        /// Enables the current recording surface.
        /// </summary>
        protected override void EnableSurface()
        {
            // Creates the overlay only once; later calls keep the existing surface. The drag-drop,
            // mouse-actions and image-verification menu apps are registered in that order.
            if (this.OverlayDrawSurface == null)
            {
                DragDropApp d = new DragDropApp();

                MouseActionsMenuApplication mouse = new MouseActionsMenuApplication();

                ImageVerificationApp ups = new ImageVerificationApp();

                List<IMenuApplication> apps = new List<IMenuApplication>();
                apps.Add(d);
                apps.Add(mouse);
                apps.Add(ups);


                //Create overlay
                DeltaPosition delta = new DeltaPosition();
                // The offsets depend on the surface type. Silverlight uses only x0/y0 = -2, while
                // any other type uses x0/y0 = -1 and xf/yf = 2.
                if (this.RecordingSurfaceType == ArtOfTest.WebAii.Design.RecordingSurfaceType.Silverlight)
                {
                    delta.x0 = -2;
                    delta.y0 = -2;
                }
                else
                {
                    delta.x0 = -1;
                    delta.y0 = -1;
                    delta.xf = 2;
                    delta.yf = 2;
                }

                this.OverlayDrawSurface = new WebOverlaySurface(this, apps, UserSettings, delta, true);
            }
        }
        #endregion

        #region UnBind

        /// <summary>
        /// Allows the ability to disable a surface after its has been bound previously to a given target
        /// </summary>
        public override void UnBind()
        {
            // Recording is switched off before the handlers are removed. Removing with a new
            // delegate still works, because delegates with the same target and method compare
            // equal.
            base.UnBind();

            IsRecording = false;

            _recordingSurface.MouseMove -= new EventHandler<SilverlightMouseMovedEventArgs>(_recordingSurface_MouseMove);
            _recordingSurface.XamlCommand -= new EventHandler<XamlCommandEventArgs>(_recordingSurface_SilverlightCommand);
            _recordingSurface.AppRefreshed -= new EventHandler<ArtOfTest.Common.GenericEventArgs<ArtOfTest.WebAii.Silverlight.IApplication>>(_recordingSurface_AppRefreshed);

            // The handler is removed before the count drops, so this instance stops receiving
            // messages even while other instances keep the hook.
            s_mouseMoveHook.HookInvoked -= new LocalWindowsHook.HookEventHandler(s_mouseMoveHook_HookInvoked);

            lock (s_mouseHookLock)
            {
                s_hookRefCount -= 1;
                // The last instance uninstalls the hook. The next HookEvents call that brings the
                // count back to 1 creates and installs a new one.
                if (s_hookRefCount == 0)
                {
                    s_mouseMoveHook.Uninstall();
                }
            }

            // The surface and cache are shut down last, after all handlers feeding them are
            // detached.
            Recorder.Shutdown();
            base.TranslatorMatchCache.Shutdown();
        }
        #endregion

        #region IRecordingSurfaceManager Members
        /// <summary>
        /// Gets an instance to the current recording surface for this class instance
        /// </summary>
        public override ArtOfTest.Common.Design.UI.RecordingSurface.IRecordingSurface RecordingSurface
        {
            get
            {
                // Null until Bind has run.
                return _recordingSurface;
            }
        }
        #endregion

        #region Add independent element

        /// <summary>
        /// Each selected node is added with a null custom type, so AddIndependentElement chooses
        /// the type through translator matching.
        /// </summary>
        protected override void OnAddToProjectElements(List<ArtOfTest.Common.ITargetElement> selectedNodes)
        {
            foreach (var node in selectedNodes)
            {
                AddIndependentElement(node, null);
            }
        }

        /// <summary>
        /// Builds element descriptors from the current application's tree. Exactly one location is
        /// returned, the one filled in by CreateElementsForDescriptor, and then the descriptor's
        /// friendly description is shown.
        /// </summary>
        protected override void PopulateElementDescriptors(ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor desc, out Rectangle[] locations)
        {
            // Descriptors that implement IInspectWebSettings are first given the user settings.
            if (typeof(ArtOfTest.WebAii.Design.Extensibility.IInspectWebSettings).IsAssignableFrom(desc.GetType()))
            {
                (desc as ArtOfTest.WebAii.Design.Extensibility.IInspectWebSettings).InspectWebSettings(this.UserSettings);
            }
            Rectangle location = Rectangle.Empty;
            desc.ElementDescriptors = ArtOfTest.WebAii.Design.ElementsGenerator.CreateElementsForDescriptor(
                (INodeData)_recordingSurface.RecordingWindow.CurrentApp,
                desc,
                ref location);
            locations = new[] { location };

            Notify(desc.FriendlyDescription);
        }

        /// <summary>
        /// Shows text in a tooltip just below the floating recorder's left edge (2 pixels under its
        /// bottom). Calls from other threads are re-posted to the floating recorder's thread.
        /// </summary>
        public void Notify(string text)
        {
            if (_floatingRecorder.InvokeRequired)
            {
                _floatingRecorder.Invoke(new Action(() => Notify(text)));
                return;
            }

            var tt = new System.Windows.Controls.ToolTip();
            var ttb = new System.Windows.Controls.TextBlock();
            ttb.FontWeight = System.Windows.FontWeights.Bold;
            ttb.Text = text;
            ttb.Padding = new System.Windows.Thickness(5);
            tt.Content = ttb;
            tt.StaysOpen = true;
            tt.Placement = System.Windows.Controls.Primitives.PlacementMode.AbsolutePoint;
            tt.VerticalOffset = (_floatingRecorder.Bounds.Bottom) + 2;
            tt.HorizontalOffset = _floatingRecorder.Left;
            // A one-second key-frame animation holds IsOpen true at 0 s and sets it to false at 1
            // s, so the tooltip closes itself.
            System.Windows.Media.Animation.BooleanAnimationUsingKeyFrames bkf = new BooleanAnimationUsingKeyFrames();
            bkf.Duration = System.TimeSpan.FromSeconds(1);

            tt.IsOpen = true;
            bkf.KeyFrames.Add(new DiscreteBooleanKeyFrame(true, System.Windows.Media.Animation.KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(0))));
            bkf.KeyFrames.Add(new DiscreteBooleanKeyFrame(false, System.Windows.Media.Animation.KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(1))));

            tt.BeginAnimation(System.Windows.Controls.ToolTip.IsOpenProperty, bkf);
        }

        #endregion

        #region Highlight elements
        /// <summary>
        /// Highlights the given elements
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="contextMenuHighlight"></param>
        public override void HighlightElement(List<ArtOfTest.Common.ITargetElement> elements, bool contextMenuHighlight)
        {
            // Collects screen rectangles for the given elements and either highlights them all or,
            // for a context menu, highlights and locks only the first. Any exception is logged
            // instead of thrown.
            try
            {
                List<HighlightInfo> infos = new List<HighlightInfo>();

                foreach (ArtOfTest.Common.ITargetElement element in elements)
                {
                    // Text literals are not highlighted.
                    if (element.ParsedElement.ParsingType != ArtOfTest.Common.ParsedElementType.TextLiteral)
                    {
                        Rectangle rect = Rectangle.Empty;
                        ArtOfTest.Common.ITargetElement iElement = element;
                        // Bounds are read from the element and then shifted by the window frame
                        // offset below.
                        RectangleF bounds = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)element).GetRectangle();

                        // adjust the bounds of the highlight by the window origin to get the right bounds
                        Point origin = Point.Empty;

                        NativeMethods.User32.ClientToScreen(((VisualTreeHost)Recorder.RecordingWindow).Window.Handle, ref origin);
                        Point offset = ((VisualTreeHost)Recorder.RecordingWindow).Window.Location;

                        // The shift is the client origin minus the window location. For example, a
                        // window at (100,100) with its client origin at (108,131) moves the bounds
                        // by (8,31).
                        int xAdj = origin.X - offset.X;
                        int yAdj = origin.Y - offset.Y;

                        bounds.X += xAdj;
                        bounds.Y += yAdj;

                        // Infinite or NaN sizes cannot be rounded into a usable rectangle, so such
                        // elements are dropped.
                        if ((Double.IsInfinity(bounds.Height) || Double.IsInfinity(bounds.Width)) || (Double.IsNaN(bounds.Height) || Double.IsNaN(bounds.Width)))
                        {
                            rect = Rectangle.Empty;
                        }
                        else
                        {
                            rect = Rectangle.Round(bounds);
                        }

                        // Only a rectangle exactly equal to Rectangle.Empty is excluded; zero-size
                        // rectangles at other positions are still added.
                        if (rect != Rectangle.Empty)
                            infos.Add(new HighlightInfo(iElement, rect, null));
                    }
                }

                // Show context menu and highlight
                if (contextMenuHighlight)
                {
                    // With nothing to highlight, no context menu is shown.
                    if (infos.Count > 0)
                    {
                        ((OverlaySurfaceBase)OverlayDrawSurface).HighlightAndLock(infos.First());
                    }
                }
                else
                {
                    // else acutal highlight
                    ((OverlaySurfaceBase)OverlayDrawSurface).HighlightElements(infos);
                }
            }
            catch (Exception exc)
            {
                Utils.LogError(ArtOfTest.Common.Design.ComponentType.SilverlightRecorder,
                    "HighlightElement", "Unable to highlight element. Error: " + exc.ToString());
            }
        }

        #endregion


        #region Overrides
        /// <summary>
        /// Verification opens the sentence builder for the command's element.
        /// </summary>
        protected override void PerformVerification(ArtOfTest.Common.Design.Translation.CapturedCommand command)
        {
            InternalLaunchVerificationBuilding(command.Element);
        }

        /// <summary>
        /// The floating recorder control is the thread used for UI work, as in Notify.
        /// </summary>
        public override System.Windows.Forms.Control UIThread
        {
            get { return ((System.Windows.Forms.Control)_floatingRecorder); }
        }
        #endregion

        #region IRecordingManager

        /// <summary>
        /// Setting a different value asks the floating recorder to toggle. The field changes only
        /// when its ToggleRecording event comes back.
        /// </summary>
        public bool IsRecording
        {
            get { return _recording; }
            set
            {
                if (_recording != value)
                {
                    _floatingRecorder.DoToggleRecording(value);
                }
            }
        }

        /// <summary>
        /// The window handle given to Bind.
        /// </summary>
        public IntPtr ParentHandle
        {
            get
            {
                return _targetHwnd;
            }
        }

        /// <summary>
        /// Adds an element to the project outside any recorded step. When no type is supplied, the
        /// control type of the translator matched with Highlight support is used. If nothing
        /// matches, the type stays null.
        /// </summary>
        public void AddIndependentElement(ArtOfTest.Common.ITargetElement element, Type customType)
        {
            if (customType == null)
            {
                var match = TranslationManager.MatchTranslator(element, ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Highlight);
                if (match != null)
                {
                    customType = match.Translator.ControlType;
                }
            }
            var itemDescriptor = ArtOfTest.WebAii.Design.ElementsGenerator.CreateElementDescriptor("$$Independent$$", element, (INodeData)_recordingSurface.RecordingWindow.CurrentApp, customType);

            // The descriptor is passed to the host under the name "$$Independent$$", and the user
            // is notified with its friendly name.
            base.Host.AddIndependentElement(itemDescriptor);

            Notify("Added: " + itemDescriptor.FindExpressionInfo.FriendlyName);
        }

        public void LoadVerificationBuilder(HighlightInfo info)
        {
            // Opens the sentence builder for the element of the chosen highlight.
            InternalLaunchVerificationBuilding(info.Element);
        }

        #endregion

        #region Sentence Verification Builder
        /// <summary>
        /// Shows the sentence editor for an element, or a warning if it has no sentences; a null
        /// element does nothing. _modalWindowOpen pauses hook processing until Show returns or the
        /// warning closes.
        /// </summary>
        private void InternalLaunchVerificationBuilding(ArtOfTest.Common.ITargetElement element)
        {
            if (element != null)
            {
                SentencePresenterUI sentenceUI = new SentencePresenterUI(this.HostId);
                sentenceUI.Initialize(element, _recordingSurface.RecordingTarget, TranslationManager);
                _modalWindowOpen = true;

                if (sentenceUI.HasSentences)
                {
                    ModalWindow.Show(sentenceUI, 1000, 600, this.HostId);
                } 
                else
                {
                    MessageBoxes.ShowWarningDialog("No sentence editor available for selected element.", MessageBoxButtons.OK);
                }

                _modalWindowOpen = false;
            }
        }
        #endregion

        #region IRecordingManager Members


        public void Translate(CapturedCommand command)
        {
        }

        public override void DoToggleHighlighting(bool turnOn)
        {
            IsHighlightEnabled = true;
            _floatingRecorder.DoToggleHighlighting(turnOn);
        }

        /// <summary>
        /// The host id from Bind, as a string.
        /// </summary>
        public override string HostId
        {
            get { return _hostId.ToString(); }
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base class.
        /// </summary>
        void ArtOfTest.Common.Design.UI.RecordingSurface.IRecordingManager.LocateInDOM(ArtOfTest.Common.ITargetElement element)
        {
            base.LocateInDOM(element);
        }

        #endregion
    }
}
