/*
 * Drives a web recording session: it owns one recording surface bound to a browser window, turns
 * the surface's DOM, keyboard and Silverlight events into captured commands, and passes them
 * through the translation manager so they become recorded steps. Navigation bar events are
 * recorded as descriptors. DOM and Silverlight mouse moves become overlay highlights. Modal HTML
 * dialogs are handled by pushing the current surface on a stack, recording against a new surface
 * for the dialog, and popping it back when the dialog closes. Bind must run before event handling,
 * because it creates the surface, starts the match cache, sets the browser window and only then
 * hooks the capture events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.UI.MenuApplications;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Xaml;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design;
using Application = System.Windows.Forms.Application;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Screen = System.Windows.Forms.Screen;
using Size = System.Drawing.Size;
using Control = System.Windows.Forms.Control;
using ArtOfTest.WebAii.ObjectModel;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ArtOfTest.WebAii.BrowserSpecialized;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Recording manager for browser surfaces. The current surface is always held in _recorder, and
    /// every capture handler reads that field at call time, so swapping surfaces for a popup only
    /// works if handlers are unhooked from the old surface and hooked onto the new one.
    /// </summary>
    internal class WebRecordingSurfaceManager : RecordingSurfaceManagerBase, IWebRecordingManager
    {
        /// <summary>
        /// Raised by OnInitialized, which Bind hands to FloatingRecorder.Bind as its callback,
        /// carrying whether the browser is ready.
        /// </summary>
        public event EventHandler<ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool>> Initialized;
        
        #region NavigateTo state machine

        /// <summary>
        /// Tracks address-bar NavigateTo recording so that one edit of the address bar produces one
        /// NavigateTo step, however many Navigating events the load raises.
        /// </summary>
        private enum NavigateToRecordingState
        {
            /// <summary>
            /// Waiting for the user to edit the address bar; the only state in which
            /// _recorder_Navigating records.
            /// </summary>
            ReadyToEdit,
            /// <summary>
            /// Held only while FloatingRecorder.RecordNavigateTo runs, so a Navigating event raised
            /// during that call fails the ReadyToEdit check and records nothing.
            /// </summary>
            Editing,
            /// <summary>
            /// A NavigateTo step has been recorded; DocumentCompleted or PreRecordDescriptors moves
            /// back to ReadyToEdit.
            /// </summary>
            RecordedNavigateTo
        }

        /// <summary>
        /// Starts at ReadyToEdit, since that is the enum's first member and therefore its default
        /// value.
        /// </summary>
        private NavigateToRecordingState _navigateToRecordingState;

        #endregion

        /// <summary>
        /// Bundles the arguments of Translate so that Record gets one value holding the command
        /// kind, the DOM element proxy, the client point, any extra data and the modifier keys.
        /// </summary>
        private struct RecordingInfo
        {
            public CommandType Command;
            public ElementProxy Element;
            public Point Point;
            public Object Data;
            public Keys ModifierKeys;
        }

        /// <summary>
        /// The surface that events are currently captured from: the main browser, or the topmost
        /// modal dialog while one is open.
        /// </summary>
        private IWebRecordingSurface _recorder;
        /// <summary>
        /// Surfaces suspended by AttachToPopup, one per nested dialog level;
        /// _recorder_WindowClosing pops them back in reverse order.
        /// </summary>
        private Stack<IWebRecordingSurface> _lastUsedRecorders;
        /// <summary>
        /// Same object as the NavigationBar property; the property setter is what attaches the
        /// handlers, so assign through the property.
        /// </summary>
        private IBrowserNavigation _navigationBar;

        private Rectangle _currentElementRectangle;
        private LinkedList<HighlightInfo> _highlightList;
        private HtmlHighlightStrategy _htmlHighlight;
        private SilverlightHighlightStrategy _slHighlight;

        /// <summary>
        /// Browser top-level window, set in Bind; ToggleRecording and HighlightElement read its
        /// handle and bounds, so both depend on Bind having run.
        /// </summary>
        private Window _ieWindow;
        /// <summary>
        /// Last Silverlight app state hash seen; starts empty, so the first hover over a new
        /// element with a nonempty hash requests a match.
        /// </summary>
        private string _previousHostState = String.Empty;
        /// <summary>
        /// Hash code of the Silverlight element last hovered, so that state checks run only when
        /// the pointer moves onto a different element.
        /// </summary>
        private string _prevSLMouseOver;
        /// <summary>
        /// Host id from the latest Bind, held in a static field shared by all instances.
        /// </summary>
        private static int s_hostId;
        
        public WebRecordingSurfaceManager(RecordingSurfaceType type,
            IRecorderHost host,
            UserSettings settings)
            : base(type, host, settings)
        {
            // Settings go to ElementsGenerator first so that element descriptors built later
            // follow them.
            ElementsGenerator.SetUserSettings(settings);

            // Passed as identifySeriliazableTypes; CreateTranslationManager defaults to true when
            // the argument is omitted.
            bool identifySeriliazable = false;
            // Builds the HTML and Silverlight translation manager, then reconciles it with the
            // group names the host reports as disabled.
            TranslationManager = SynchronizeTranslatorGroups(
                CreateTranslationManager(identifySeriliazable),
                host.GetDisabledTranslatorGroupNames());
            // Descriptors produced by translation go straight into the project with
            // RecordDescriptorsInProject.
            TranslationManager.RecordDescriptors += _translationManager_RecordDescriptors;

            // The floating recorder window carries the navigation bar, and its control thread
            // serves as UIThread and as the Invoke target.
            FloatingRecorder = new FloatingRecorder(this, DomExplorer, type);

            _navigationBar = FloatingRecorder.Navigation;
            // Assigning through the property subscribes this class to the navigation bar's
            // NavigateTo, GoBack, ToggleRecording and other events.
            NavigationBar = _navigationBar;

            // The match cache only considers translators of the HTML and Silverlight intrinsic
            // groups.
            TranslatorMatchCache = new TranslatorsCache(TranslationManager,
                new List<Type>(new[]{
                    typeof(HtmlTranslatorGroup),
                    typeof(SilverlightIntrinsicTranslatorGroup)
                }));

            _highlightList = new LinkedList<HighlightInfo>();
            _lastUsedRecorders = new Stack<IWebRecordingSurface>();

            // One highlight strategy per technology. DOM mouse-over highlights use the HTML
            // strategy and Silverlight mouse-move highlights use the Silverlight strategy.
            _slHighlight = new SilverlightHighlightStrategy(this);
            _htmlHighlight = new HtmlHighlightStrategy(this);
        }

        #region IWebRecordingManager Implements IE specific

        /// <summary>
        /// Creates the IE-based surface for the supported surface types and throws
        /// NotImplementedException for any other type, so Bind fails before it hooks any events.
        /// </summary>
        private void InitializeRecorder(IntPtr hwnd, Object native)
        {
            switch (RecordingSurfaceType)
            {
                case RecordingSurfaceType.Remoted:
                case RecordingSurfaceType.RunToStep:
                case RecordingSurfaceType.HtmlPopup:
                case RecordingSurfaceType.SilverlightDesktopApplication:

                    // The false argument marks a main surface; AttachToPopup passes true for
                    // dialog surfaces. EarlyInit runs before EnableSurface builds the overlay.
                    _recorder = new IERecordingSurface(hwnd, false, this, native);
                    ((IERecordingSurface)_recorder).EarlyInit();
                    EnableSurface();
                    break;
                default:
                    throw new NotImplementedException("The recording surface '" + RecordingSurfaceType.ToString() + "' is not implemented.");
            }
        }

        /// <summary>
        /// Subscribes every capture handler on the current _recorder. UnHookCaptureEvents must
        /// remove exactly this set, or a suspended surface keeps firing into this manager.
        /// </summary>
        private void HookCaptureEvents()
        {
            _recorder.DocumentCompleted += _recorder_DocumentCompleted;
            _recorder.Navigating += _recorder_Navigating;
            _recorder.DownloadComplete += _recorder_DownloadComplete;
            _recorder.DomMouseOver += _recorder_DomMouseOver;
            _recorder.Click += _recorder_Click;
            _recorder.SetDropDown += _recorder_SetDropDown;            
            _recorder.ListBoxSelect += _recorder_ListBoxSelect;
            _recorder.SetText += _recorder_SetText;             
            _recorder.Check += _recorder_Check;
            _recorder.DragDrop += _recorder_DragDrop;
            _recorder.WindowCreated += _recorder_WindowCreated;
            _recorder.WindowClosing += _recorder_WindowClosing;
            _recorder.UIEvent += _overlaySurface_UIEvent;
            _recorder.RightClick += _recorder_RightClick;
            _recorder.DoubleClick += _recorder_DoubleClick;
            _recorder.KeyboardEvent += _recorder_KeyboardEvent;
            // The SilverlightAppRefreshed event exists only on IERecordingSurface, hence the cast;
            // every assignment to _recorder shown here creates that type.
            _recorder.SilverlightRecorderInitialized += _recorder_SilverlightRecorderInitialized;
            ((IERecordingSurface)_recorder).SilverlightAppRefreshed += _recorder_SilverlightAppRefreshed;
            _recorder.SilverlightCommand += _recorder_SilverlightCommand;
            _recorder.SilverlightMouseMove += _recorder_SilverlightMouseMove;
        }
                
        /// <summary>
        /// Switches capture to a new modal dialog. The current surface is quieted and pushed:
        /// highlighting off, matching paused, browser suspended, events unhooked, overlay
        /// destroyed, references released. A new surface is then built on the dialog handle. If
        /// that constructor throws, the pushed surface is popped and restored in the reverse order
        /// and the method returns. On success the new surface is hooked, initialized, and its
        /// Silverlight recorder started, and when recording is on a Popup dialog-handler step is
        /// recorded.
        /// </summary>
        private void AttachToPopup(Window e)
        {
            TraceInfo.Recording.StartFunctionScope();  

            TraceInfo.Recording.WriteLine("DoToggleHighlighting - off");
            NavigationBar.DoToggleHighlighting(false);

            TraceInfo.Recording.WriteLine("Pause Match Cache");
            TranslatorMatchCache.Pause();

            TraceInfo.Recording.WriteLine("Suspend DesignerBrowser");
            // Suspended rather than shut down, because this surface is pushed and later resumed by
            // _recorder_WindowClosing or by the failure path below.
            _recorder.DesignerBrowser.Suspend();

            TraceInfo.Recording.WriteLine("_recorder.UnHookEvents");
            // Surface-level hooks go before this manager's handlers are detached, so the parent
            // raises no further events into the manager while the dialog owns capture.
            _recorder.UnHookEvents();

            TraceInfo.Recording.WriteLine("DestroySurface");
            DestroySurface();

            TraceInfo.Recording.WriteLine("this.UnHookCaptureEvents");
            UnHookCaptureEvents();

            //Release all objects.
            // So in case of Application.DoEvents the "outside/parent" document
            // does not interfere with the new top most.
            TraceInfo.Recording.WriteLine("ReleaseAllReferences");
            ((_recorder as IERecordingSurface)).ReleaseAllReferences();

            TraceInfo.Recording.WriteLine("Push current recorder instance");
            // The suspended parent waits on the stack; exactly one pop restores it, either in the
            // catch block below or in _recorder_WindowClosing.
            _lastUsedRecorders.Push(_recorder);

            try
            {
                TraceInfo.Recording.WriteLine("Create a new IERecordingSurface for Modal Popup");
                // Create a new surface
                _recorder = new IERecordingSurface(e.Handle, true, this, null);
            }
            // If exception occurs during the construction of the IERecordingSurface
            // then, we cancel the process.
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                TraceInfo.Recording.WriteLine("Pop current recorder");
                // Restores the parent and replays the resume steps: browser, match cache, surface
                // hooks, manager hooks, then document initialization.
                _recorder = _lastUsedRecorders.Pop();
                
                TraceInfo.Recording.WriteLine("Resume DesignerBrowser");
                _recorder.DesignerBrowser.Resume();

                TraceInfo.Recording.WriteLine("MatchCache....");
                TranslatorMatchCache.Resume();

                TraceInfo.Recording.WriteLine("_recorder.HookEvents");
                _recorder.HookEvents();

                TraceInfo.Recording.WriteLine("this.HookCaptureEvents");
                HookCaptureEvents();

                TraceInfo.Recording.WriteLine("this.RequestDocumentInitialize()");
                RequestDocumentInitialize();
                return;
            }


            TraceInfo.Recording.WriteLine("No Exception....normal Execution");

            TraceInfo.Recording.WriteLine("this.HookCaptureEvents");
            // Hooked before RequestDocumentInitialize so that events raised while the listener
            // attaches reach this manager.
            HookCaptureEvents();

            TraceInfo.Recording.WriteLine("this.RequestDocumentInitialize()");
            // Initialize document and get the DOM on a different thread (because
            // this event thread maybe tied to an OS Model dialog
            RequestDocumentInitialize();

            TraceInfo.Recording.WriteLine("RefreshDomTree");
            _recorder.DesignerBrowser.RefreshDomTree();  // Very IMPORTANT. Do not remove.

            // Clears cached Silverlight application data so the dialog's applications are found
            // afresh, not the parent page's.
            SilverlightApp.ClearAppCache();

            // Failure to start Silverlight recording in the dialog is only traced; HTML recording
            // of the dialog goes on without it.
            try
            {
                TraceInfo.Recording.WriteLine("Calling AttachToPopup::InitializeSilverlightRecorder()");
                (_recorder as IERecordingSurface).InitializeSilverlightRecorder(e, false);
            }
            catch (Exception ex)
            {
                TraceInfo.Recording.ReportException(ex, "AttachToPopup::InitializeSilverlightRecorder() Failed");
            }

            // It was paused in the RefreshDomTree above.
            TraceInfo.Recording.WriteLine("Resume Translator Cache");
            TranslatorMatchCache.Resume();


            // The step carries the dialog caption and URL read from the new surface, with
            // HandleState.Popup; _recorder_WindowClosing records the matching Close step.
            if (IsRecording)
            {
                TraceInfo.Recording.WriteLine("isRecording is on. Record HtmlDialogHandlerDescriptor");
                // Record the HtmlDialogHandlerUI immediately in this case, followed by the normal commands
                // This is because, before closing, IE will trigger events that will normally record the wrong actin
                RecordDescriptorsInProject(false, new HtmlDialogHandlerDescriptor(true,
                    _recorder.DesignerBrowser.Window.Caption,
                    _recorder.DesignerBrowser.Url,
                    HandleState.Popup));
            }

            TraceInfo.Recording.EndFunctionScope();
        }

        /// <summary>
        /// Exact mirror of HookCaptureEvents; add or remove a handler in both methods together.
        /// </summary>
        private void UnHookCaptureEvents()
        {
            _recorder.DocumentCompleted -= _recorder_DocumentCompleted;
            _recorder.Navigating -= _recorder_Navigating;
            _recorder.DownloadComplete -= _recorder_DownloadComplete;
            _recorder.DomMouseOver -= _recorder_DomMouseOver;
            _recorder.Click -= _recorder_Click;
            _recorder.SetDropDown -= _recorder_SetDropDown;            
            _recorder.ListBoxSelect -= _recorder_ListBoxSelect;
            _recorder.SetText -= _recorder_SetText;
            _recorder.Check -= _recorder_Check;
            _recorder.DragDrop -= _recorder_DragDrop;
            _recorder.WindowCreated -= _recorder_WindowCreated;
            _recorder.WindowClosing -= _recorder_WindowClosing;
            _recorder.UIEvent -= _overlaySurface_UIEvent;
            _recorder.DoubleClick -= _recorder_DoubleClick;
            _recorder.RightClick -= _recorder_RightClick;
            _recorder.KeyboardEvent -= _recorder_KeyboardEvent;
            _recorder.SilverlightRecorderInitialized -= _recorder_SilverlightRecorderInitialized;
            ((IERecordingSurface)_recorder).SilverlightAppRefreshed -= _recorder_SilverlightAppRefreshed;
            _recorder.SilverlightCommand -= _recorder_SilverlightCommand;
            _recorder.SilverlightMouseMove -= _recorder_SilverlightMouseMove;
        }
        #endregion


        /// <summary>
        /// Creates the overlay only when none exists, so repeated calls from DocumentCompleted and
        /// the reconfigure handler leave an existing overlay in place.
        /// </summary>
        protected override void EnableSurface()
        {
            if (OverlayDrawSurface == null)
            {
                DragDropApp dragDropApp = new DragDropApp();
                JavaScriptEventsApp javaScriptEventsApp = new JavaScriptEventsApp();
                MouseActionsMenuApplication mouseApp = new MouseActionsMenuApplication();
                ScrollToVisibleApp scrollApp = new ScrollToVisibleApp();
                ImageVerificationApp imageVerifApp = new ImageVerificationApp();
                // These five menu applications are the actions offered on the overlay's element
                // menu.
                List<IMenuApplication> apps = new List<IMenuApplication>
                {
                    dragDropApp,
                    javaScriptEventsApp,
                    mouseApp,
                    scrollApp,
                    imageVerifApp
                };

                // Edge offsets passed to the overlay. Silverlight desktop surfaces set only x0 and
                // y0 to -2 and leave xf and yf as DeltaPosition sets them. Other surfaces set all
                // four: -1, -1, 2 and 2.
                var delta = new DeltaPosition();

                if (RecordingSurfaceType == RecordingSurfaceType.SilverlightDesktopApplication)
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

                OverlayDrawSurface = new WebOverlaySurface(this, apps, UserSettings, delta, false);
            }
        }

        #region HTML Recorder Events
        private void _movementMonitor_WindowMoved(object sender, EventArgs e)
        {
            OverlayDrawSurface.UpdatePosition(false);
        }

        /// <summary>
        /// Only the first selected node is used, and an empty list makes First throw
        /// InvalidOperationException. A style-attribute node is replaced by its nearest ancestor
        /// that isn't one; if a style-attribute node isn't an Element, nothing is added.
        /// </summary>
        protected override void OnAddToProjectElements(List<ITargetElement> selectedNodes)
        {
            ITargetElement e = selectedNodes.First();

            // 5/23/2014 -  We don't support style attributes.
            while (e != null && e.ParsedElement.ParsingType == ParsedElementType.StyleAttribute)
            {
                Element elem = e as Element;

                if (elem == null)
                {
                    e = null;
                    break;
                }
                e = elem.Parent;
            }

            if (e != null)
            {
                AddIndependentElement(e, null);
            }
        }

        /// <summary>
        /// An IE dialog window moves capture onto a new surface; any other new window on an OS
        /// whose major version is below 6 goes to the dialog listener.
        /// </summary>
        private void _recorder_WindowCreated(object sender, WindowEventArgs e)
        {
            if (DesignerBrowser.WindowIsIEDialog(e.Window))
            {
                AttachToPopup(e.Window);
            }
            //read this comment for OS < Vista: http://msdn.microsoft.com/en-us/library/system.windows.forms.nativewindow.createhandle.aspx
            //"This method does nothing if the NativeWindow is already associated with a window handle."
            else if (Environment.OSVersion.Version.Major < 6)
            {
                DialogListener.AddWindowExternally(e.Window);
            }
        }

        /// <summary>
        /// Acts only when the closing surface is a modal dialog surface, so closing the main
        /// browser window changes nothing here. When recording, the Close dialog-handler step is
        /// recorded first. The dialog surface is then unhooked and shut down, and the previous
        /// surface is popped and resumed in the same order AttachToPopup uses for its failure path.
        /// </summary>
        private void _recorder_WindowClosing(object sender, EventArgs e)
        {
            if (_recorder.DesignerBrowser.DesignerType == DesignerBrowserType.IEModal)
            {
                TraceInfo.Recording.WriteLine("RSM._recorder_WindowClosing. DesignerType=IEModal");

                if (IsRecording)
                {
                    TraceInfo.Recording.WriteLine("IsRecorder=True");
                    // Record the HtmlDialogHandlerUI immediately in this case, followed by the normal commands
                    // This is because, before closing, IE will trigger events that will normally record the wrong actin
                    RecordDescriptorsInProject(false, new HtmlDialogHandlerDescriptor(true,
                        _recorder.DesignerBrowser.Window.Caption,
                        _recorder.DesignerBrowser.Url,
                        HandleState.Close));
                }

                TraceInfo.Recording.WriteLine("Pause TranslatorMatch");
                TranslatorMatchCache.Pause();

                TraceInfo.Recording.WriteLine("_recorder.UnHookEvents");
                _recorder.UnHookEvents();

                TraceInfo.Recording.WriteLine("this.UnHookCaptureEvents");
                UnHookCaptureEvents();

                NavigationBar.DoToggleHighlighting(false);

                TraceInfo.Recording.WriteLine("DestroySurface");
                DestroySurface();

                TraceInfo.Recording.WriteLine("Recorder.ShutDown");
                // Shut down rather than suspended: this dialog surface is discarded, not pushed.
                _recorder.ShutDown();

                TraceInfo.Recording.WriteLine("Pop last recorder");
                // Pop throws if the stack is empty, so this relies on each dialog surface having
                // been created by AttachToPopup.
                _recorder = _lastUsedRecorders.Pop();

                TraceInfo.Recording.WriteLine("Resume DesignerBrowser");
                _recorder.DesignerBrowser.Resume();

                TraceInfo.Recording.WriteLine("Resume matching");
                TranslatorMatchCache.Resume();

                TraceInfo.Recording.WriteLine("_recorder.HookEvents");
                _recorder.HookEvents();

                TraceInfo.Recording.WriteLine("RSM.HookCaptureEvents");
                HookCaptureEvents();

                TraceInfo.Recording.WriteLine("RequestDocumentInitialize");
                RequestDocumentInitialize();
            }
        }

        /// <summary>
        /// Called as the user enters addresses or clicks on links in the recorder.
        /// Clears highlights and, when the user edits the address bar, records a NavigateTo step.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _recorder_Navigating(object sender, NavigateToEventArgs e)
        {
            TraceInfo.Recording.StartFunctionScope();

            // OverlayDrawSurface is null until EnableSurface runs, so on the first navigation only
            // the state machine below acts.
            if (OverlayDrawSurface != null)
            {
                OverlayDrawSurface.ClearHighlights();

                if (IsHighlightEnabled)
                {
                    // Matching pauses during the load; _recorder_DocumentCompleted resumes it when
                    // highlighting is enabled.
                    TranslatorMatchCache.Pause();
                }
            }

            // Records only when the state is ReadyToEdit and the address bar is being edited; link
            // clicks and scripted navigations don't record here.
            if (_navigateToRecordingState == NavigateToRecordingState.ReadyToEdit &&
                FloatingRecorder.IsEditingAddressBar)
            {
                _navigateToRecordingState = NavigateToRecordingState.Editing;
                FloatingRecorder.RecordNavigateTo();
                TraceInfo.Recording.WriteLine("Transitioning to RecordedNavigateTo state");
                _navigateToRecordingState = NavigateToRecordingState.RecordedNavigateTo;
            }
            TraceInfo.Recording.EndFunctionScope();
        }

        /// <summary>
        /// The webbrowser control has finished downloading whatever the thing it downloaded was.
        /// So: Navigation should be done, the webbrowser will notify IE of the new address
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _recorder_DownloadComplete(object sender, EventArgs e)
        {
            // Requests a match but doesn't resume a paused cache; resuming happens in
            // DocumentCompleted.
            TranslatorMatchCache.RequestMatch();
        }

        /// <summary>
        /// Everything is loaded as much as possible. Addresses set in nav bar, title, etc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _recorder_DocumentCompleted(object sender, NavigateToEventArgs e)
        {
            TraceInfo.Recording.StartFunctionScope();
            TraceInfo.Recording.WriteLine("EnableSurface");
            // EnableSurface runs first so OverlayDrawSurface is non-null for the ClearHighlights
            // call below.
            EnableSurface();

            TraceInfo.Recording.WriteLine("ClearHighlights");
            OverlayDrawSurface.ClearHighlights();

            TraceInfo.Recording.WriteLine("If DomVisible Populate it");
            // The DOM tree is rebuilt only while the explorer is visible.
            if (DomExplorer.IsVisible)
            {
                TraceInfo.Recording.WriteLine("DOM is Visible... calling PopulateTree");
                DomExplorer.PopulateTree(_recorder.DesignerBrowser);
            }
            else
            {
                TraceInfo.Recording.WriteLine("DOM is NOT Visible");
            }

            // Undoes the pause made in _recorder_Navigating. With highlighting off the cache stays
            // paused, and the RequestMatch below is issued anyway.
            if (IsHighlightEnabled && TranslatorMatchCache.IsPaused)
            {
                TraceInfo.Recording.WriteLine("HighlightElement is TRUE && MatchCache.IsPaused is TRUE. Calling Resume");
                TranslatorMatchCache.Resume();
            }

            TraceInfo.Recording.WriteLine("RequestMatch called");
            TranslatorMatchCache.RequestMatch();

            // Once the page from a recorded address-bar navigation finishes loading, the address
            // bar is released for the next edit.
            if (_navigateToRecordingState == NavigateToRecordingState.RecordedNavigateTo)
            {
                TraceInfo.Recording.WriteLine("Transitioning to ReadyToEdit state");
                _navigateToRecordingState = NavigateToRecordingState.ReadyToEdit;
                FloatingRecorder.ResetAddressBarRecording();
            }
            TraceInfo.Recording.EndFunctionScope();
        }

        #endregion

        #region ODS Events

        /// <summary>
        /// Keyboard input is recorded as a desktop KeyPress command with BrowserCommandType.NotSet,
        /// unlike the mouse handlers below, which use browser command types.
        /// </summary>
        private void _recorder_KeyboardEvent(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.KeyboardEvent");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.DesktopCommand, BrowserCommandType.NotSet, ArtOfTest.Common.Design.DesktopCommandType.KeyPress),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        /// <summary>
        /// Like the other DOM action handlers, this maps one surface event to one CommandType and
        /// sends it through Translate and Record; only the BrowserCommandType differs between
        /// handlers.
        /// </summary>
        private void _recorder_DoubleClick(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.DoubleClick");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand,
                BrowserCommandType.DoubleClick,
                ArtOfTest.Common.Design.DesktopCommandType.NotSet),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        private void _recorder_RightClick(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.RightClick");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand,
                BrowserCommandType.RightClick,
                ArtOfTest.Common.Design.DesktopCommandType.NotSet),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        private void _recorder_Check(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.CheckClick");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand,
                BrowserCommandType.Check,
                ArtOfTest.Common.Design.DesktopCommandType.NotSet),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        private void _recorder_SetText(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.SetTextClick");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand,
                BrowserCommandType.SetText,
                ArtOfTest.Common.Design.DesktopCommandType.NotSet),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        private void _recorder_SetDropDown(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.SetDropDown");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand,
                BrowserCommandType.SetDropDown,
                ArtOfTest.Common.Design.DesktopCommandType.NotSet),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        private void _recorder_ListBoxSelect(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.ListBoxSelect");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand,
                BrowserCommandType.ListBoxSelect,
                ArtOfTest.Common.Design.DesktopCommandType.NotSet),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        private void _recorder_Click(object sender, ElementEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.Click");
            Translate(
                new CommandType(ArtOfTest.Common.Design.CommandCategoryType.BrowserCommand,
                BrowserCommandType.Click,
                ArtOfTest.Common.Design.DesktopCommandType.NotSet),
                e.Element,
                e.ClientMousePosition,
                e.Data,
                e.GetModifierKeys());
        }

        /// <summary>
        /// The drag-drop command already holds both endpoints and offsets. It is rebuilt with the
        /// elements cast to Element, so a non-Element endpoint throws InvalidCastException, and
        /// with the page URI and data carried over.
        /// </summary>
        private void _recorder_DragDrop(object sender, TranslateCommandEventArgs e)
        {
            TraceInfo.Recording.WriteLine("Translate -> _recorder.DragDrop");
            HtmlCapturedCommand command = (HtmlCapturedCommand)e.Command;

            OnTranslateCommand(new HtmlCapturedCommand(command.CommandType,
                (Element)command.Element,
                e.Command.XYOffset,
                (Element)e.Command.Element2,
                e.Command.XYOffset2, command.PageUri, null, e.Command.Data));
        }

        /// <summary>
        /// Occurs on DOM Mouse over but we use this only to highligth elements on the ODS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _recorder_DomMouseOver(object sender, ElementEventArgs e)
        {
            // Mouse-overs without an element are ignored. The rectangle is computed before the
            // proxy check, which only controls whether the highlight is drawn.
            if (e.Element == null) return;

            var rect = _recorder.GetElementRectFromProxy(e.Element);

            if (CheckElementProxy("_recorder_DomMouseOver", e.Element))
            {
                HighlightTargetElements(rect, e.Element.LightElement, e.Element.Frame, _htmlHighlight);
            }
        }

        /// <summary>
        /// A Silverlight recorder that has just started may expose new elements, so a match is
        /// requested.
        /// </summary>
        private void _recorder_SilverlightRecorderInitialized(object sender, ArtOfTest.Common.Design.EventArguments.GenericEventArgs<SilverlightRecorder> e)
        {
            TranslatorMatchCache.RequestMatch();
        }

        private void _recorder_SilverlightAppRefreshed(object sender, ArtOfTest.Common.Design.EventArguments.GenericEventArgs<IApplication> e)
        {
            TranslatorMatchCache.RequestMatch();
        }

        /// <summary>
        /// Silverlight commands skip PreTranslateValidation and go straight to translation.
        /// </summary>
        private void _recorder_SilverlightCommand(object sender, XamlCommandEventArgs e)
        {
            CapturedCommand command = new XamlCapturedCommand(e);
            PerformTranslation(command);
        }

        /// <summary>
        /// Highlights the Silverlight element under the pointer. Its rectangle arrives in plugin
        /// coordinates, is moved by the plugin's browser position with borders stripped, and is
        /// paired with a FrameworkElement found by Uid.
        /// </summary>
        private void _recorder_SilverlightMouseMove(object sender, SilverlightMouseMovedEventArgs e)
        {
            //convert element coordinates into browser coordinates
            Rectangle silvealRect = e.Rectangle;
            SilverlightRecorder recorder = (sender as SilverlightRecorder);
            var browserRect = ((IERecordingSurface)_recorder).GetElementRectangle(recorder.PluginElement, recorder.OwnerApp.Plugin.OwnerBrowser.FrameInfo);
            browserRect = SilverlightHighlightStrategy.StripBorders(recorder.PluginElement, browserRect);
            // Example: plugin content at (100, 50) in the browser after border stripping and an
            // element at (10, 20) in the plugin give a highlight rectangle at (110, 70).
            silvealRect.Offset(browserRect.Location);
            
            VisualFindInfo info = new VisualFindInfo(
                                            new XamlFindExpression(new[] {"Uid=" + e.HashCode}),
                                            recorder.OwnerApp.Find);

            // XORs the element hash code's hash with the app id's hash so the same element hash in
            // two applications gives different ids.
            string uid = (e.HashCode.GetHashCode() ^ recorder.AppId.GetHashCode()).ToString();
            FrameworkElement target = new FrameworkElement(info, uid);

            // The app's state hash is compared only when the pointer reaches a different element,
            // and a match is requested only when that hash has changed since the last comparison.
            if(_prevSLMouseOver != e.HashCode)
            {
                //test if visualtree state was changed
                if(recorder.OwnerApp.StateHashCode != _previousHostState)
                {
                    TranslatorMatchCache.RequestMatch();
                    _previousHostState = recorder.OwnerApp.StateHashCode;
                }
                _prevSLMouseOver = e.HashCode;
            }


            HighlightTargetElements(silvealRect, target, null, _slHighlight);

        }

        /// <summary>
        /// NavigationBar has dispatched that in needs the recorder (that is the IE browser) reconfigured to proceed recording.
        /// This is generally triggered if the user hides ODS Recorder and then shows it again.
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </summary>
        private void _navigationBar_ReconfigureRecorderRequested(object sender, EventArgs e)
        {
            // Handles are refreshed and the document re-initialized before the overlay is rebuilt,
            // so the new overlay tracks the current browser window.
            _recorder.RefreshHandles();
            _recorder.InitializeDocument();
            // Always destroyed, and rebuilt only when highlighting is on.
            DestroySurface();
            if (IsHighlightEnabled)
            {
                EnableSurface();
            }
        }

        private void _navigationBar_RecordDialogHandler(object sender, ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<DialogType> e)
        {
        }
        #endregion

        #region Nav Bar Events
        private void _navigationBar_ToggleRecording(object sender, ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool> e)
        {
            ToggleRecording(e.Value);
        }

        private void _navigationBar_EnableHighlightElement(object sender, HighlightEventArgs e)
        {
            ToggleHighlighting(e.IsChecked);
        }

        /// <summary>
        /// An event argument of another type, or a GenericEventArgs&lt;bool&gt; whose value is
        /// true, moves the browser. A false value skips the browser call but, when recording, still
        /// records the step. The Refresh, Back and Stop handlers below follow the same rule.
        /// </summary>
        private void _navigationBar_GoFoward(object sender, EventArgs e)
        {
            ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool> ge = e as ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool>;
            if (ge == null || ge.Value)
                _recorder.Foward();

            if (IsRecording)
            {
                // Record descriptor that will go forward
                RecordDescriptorsInProject(false, new NavigateForwardActionDescriptor());
            }
        }

        private void _navigationBar_Refresh(object sender, EventArgs e)
        {
            ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool> ge = e as ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool>;
            if (ge == null || ge.Value)
                _recorder.RefreshBrowser();

            if (IsRecording)
            {
                // Record descriptor that will refresh the browser
                RecordDescriptorsInProject(false, new RefreshBrowserActionDescriptor());
            }
        }

        private void _navigationBar_GoBack(object sender, EventArgs e)
        {
            ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool> ge = e as ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool>;
            if(ge == null || ge.Value)
                _recorder.Back();
            
            if (IsRecording)
            {
                // Record descriptor that will go back
                RecordDescriptorsInProject(false, new NavigateBackActionDescriptor());
            }
        }

        /// <summary>
        /// Records only and doesn't navigate. File URIs are recorded by local path; any other URI
        /// is recorded by e.Url. A null Uri records nothing.
        /// </summary>
        private void _navigationBar_NavigateTo(object sender, NavigateToEventArgs e)
        {
            if (e.Uri != null)
            {
                string url;
                if (e.Uri.IsFile)
                    url = e.Uri.LocalPath;
                else
                    url = e.Url;

                if (base.IsRecording)
                {
                    RecordDescriptorsInProject(false, new NavigateToActionDescriptor(url));
                }
            }
        }

        private void _navigationBar_NavigateStop(object sender, EventArgs e)
        {
            ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool> ge = e as ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool>;
            if (ge == null || ge.Value)
                _recorder.NavigateStop();

            if (IsRecording)
            {
                // Record descriptor that will stop the navigation
                RecordDescriptorsInProject(false, new StopNavigationActionDescriptor());
            }
        }
        #endregion

        /// <summary>
        /// Dialog listening starts and stops with recording. UIA listening starts only when
        /// UserSettings.DisableUIAUsage is false, but stopping always calls
        /// StopListeningUIAElements. Both branches read _ieWindow, so this must run after Bind.
        /// </summary>
        protected override void ToggleRecording(bool recordingState)
        {
            if (recordingState)
            {
                DialogListener.Start(TechnologyType.Html);
                if (!UserSettings.DisableUIAUsage)
                    DialogListener.StartListeningUIAElements( _ieWindow.Handle);
            }
            else
            {
                DialogListener.Stop();
                DialogListener.StopListeningUIAElements(_ieWindow.Handle);
            }

            base.ToggleRecording(recordingState);
        }

        /// <summary>
        /// Walks up through TestRegion elements and returns the first ancestor that isn't one, the
        /// element itself when it isn't a region, or null when the chain runs out.
        /// </summary>
        private Element GetFirstNonRegionParent(Element e)
        {
            Element parent = e;
            while ((parent != null) && (parent.ElementType == ArtOfTest.WebAii.ObjectModel.ElementType.TestRegion))
            {
                parent = parent.Parent;
            }
            return parent;
        }

        protected void OnInitialized(bool isReady)
        {
            if (Initialized != null)
            {
                Initialized(this, new ArtOfTest.WebAii.Design.EventArguments.GenericEventArgs<bool>(isReady));
            }
        }

        private void _translationManager_RecordDescriptors(object sender, RecordDescriptorsEventArgs e)
        {
            RecordDescriptorsInProject(false, e.Descriptors);
        }

        /// <summary>
        /// Enabling or disabling a translator group changes which translators can match, so the
        /// cache re-matches right away, but only once the DOM is loaded.
        /// </summary>
        private void _translationManager_GroupDisabled(object sender, EventArgs e)
        {
            if (_recorder.IsDomLoaded)
            {
                TranslatorMatchCache.ForceMatch();
            }
        }

        private void _translationManager_GroupEnabled(object sender, EventArgs e)
        {
            if (_recorder.IsDomLoaded)
            {
                TranslatorMatchCache.ForceMatch();
            }
        }

        #region HtmlOverlayControl Events

        /// <summary>
        /// Overlay menu actions already carry the element and offset. The command is built with the
        /// current URL and the overlay's Graphics, and must pass PreTranslateValidation like DOM
        /// actions.
        /// </summary>
        private void _overlaySurface_UIEvent(object sender, UIEventArgs e)
        {
            OnTranslateCommand(new HtmlCapturedCommand(
                HtmlCommandType.New(e.CommandType),
                e.Element,
                e.OffsetMousePosition,
                null,
                null, _recorder.CurrentUrl, e.Graphics, e.Data));
        }
        #endregion

        #region overwritten

        internal override void FreezeModeMouseMove(int x, int y)
        {
            
        }

        #endregion


        /// <summary>
        /// The getter returns the field. Each non-null assignment subscribes all nine navigation
        /// handlers to the new value without detaching handlers from an earlier value.
        /// </summary>
        internal IBrowserNavigation NavigationBar
        {
            get
            {
                return _navigationBar;
            }
            set
            {
                _navigationBar = value;
                if (value != null)
                {
                    _navigationBar.NavigateTo += _navigationBar_NavigateTo;
                    _navigationBar.NavigateStop += _navigationBar_NavigateStop;
                    _navigationBar.GoBack += _navigationBar_GoBack;
                    _navigationBar.GoFoward += _navigationBar_GoFoward;
                    _navigationBar.ToggleHighlightElement += _navigationBar_EnableHighlightElement;
                    _navigationBar.RefreshBrowser += _navigationBar_Refresh;
                    _navigationBar.ToggleRecording += _navigationBar_ToggleRecording;
                    _navigationBar.RecordDialogHandler += _navigationBar_RecordDialogHandler;
                    _navigationBar.ReconfigureRecorderRequested += _navigationBar_ReconfigureRecorderRequested;
                }
            }
        }

        public ConnectingSurface ConnectingSurface { get; set; }

        /// <summary>
        /// Control.Invoke runs AttachRecordingListener on the floating recorder's thread and blocks
        /// the caller until it finishes.
        /// </summary>
        public void RequestDocumentInitialize()
        {
            FloatingRecorder.Invoke(new RequestDocumentInitializeDelegate(() =>
                                                                              {
                                                                                  _recorder.AttachRecordingListener();
                                                                              }));
        }

        private delegate void RequestDocumentInitializeDelegate();

        /// <summary>
        /// The floating recorder control serves as the UI thread marshaling target.
        /// </summary>
        public override Control UIThread
        {
            get { return FloatingRecorder; }
        }

        public override void DoToggleHighlighting(bool turnOn)
        {
            NavigationBar.DoToggleHighlighting(turnOn);
        }

        /// <summary>
        /// Builds one HighlightInfo for each element with a usable rectangle and hands them to the
        /// overlay. Style attributes are skipped, and an HTML TestRegion is replaced by its first
        /// non-region ancestor. Any exception is reported and no highlight is shown.
        /// </summary>
        public override void HighlightElement(List<ITargetElement> elements, bool contextMenuHighlight)
        {
            try
            {
                List<HighlightInfo> infos = new List<HighlightInfo>();
                bool singleHighlight = elements.Count == 1;
                foreach (ITargetElement wrappedElement in elements)
                {
                    // 5/12/2014 -  We are suppresing all styles for highlighting...
                    if (wrappedElement.ParsedElement.ParsingType != ParsedElementType.StyleAttribute)
                    {
                        var rect = Rectangle.Empty;
                        var target = wrappedElement;
                        if (wrappedElement.TechnologyType == TechnologyType.Html)
                        {
                            var element = (Element) wrappedElement; //http://msdn.microsoft.com/en-us/library/system.drawing.rectangle(v=vs.110).aspx
                            if (element.ElementType == ArtOfTest.WebAii.ObjectModel.ElementType.TestRegion)
                                target = GetFirstNonRegionParent(element);
                            else
                                target = element;

                            // Only DOM elements get a rectangle; anything else keeps
                            // Rectangle.Empty and is left out below.
                            if (target != null && target.ParsedElement.ParsingType == ParsedElementType.DomElement)
                            {
                                ElementProxy proxy = _recorder.GetElementProxy((Element)target);
                                if (proxy != null)
                                {
                                    rect = _recorder.GetElementRectFromProxy(proxy);
                                    // An element outside the browser window is scrolled into view
                                    // only when it is the sole element, then measured again. With
                                    // several elements nothing scrolls, so the second measurement
                                    // normally returns the same off-screen rectangle.
                                    if (!_ieWindow.Rectangle.Contains(rect))
                                    {
                                        if (singleHighlight)
                                        {
                                            _recorder.MakeElementVisible(proxy);
                                        }
                                        rect = _recorder.GetElementRectFromProxy(proxy);
                                    }
                                }
                            }
                        }
                        else if ((wrappedElement.TechnologyType & TechnologyType.Silverlight) != 0)
                        {
                            FrameworkElement silverWrapper = (FrameworkElement)wrappedElement;                            
                            RectangleF silverRect = silverWrapper.GetRectangle();                                                        
                            // Infinite or NaN sizes can't be rounded into a Rectangle, so such
                            // elements get Rectangle.Empty and are left out.
                            if (float.IsInfinity(silverRect.Height) || float.IsInfinity(silverRect.Width) ||
                                float.IsNaN(silverRect.Height) || float.IsNaN(silverRect.Width))
                            {
                                rect = Rectangle.Empty;
                            }
                            else
                            {
                                rect = SilverlightHighlightStrategy.AppToBrowser(Rectangle.Round(silverRect), (SilverlightApp)silverWrapper.Application);
                            }
                        }

                        if (rect != Rectangle.Empty)
                        {
                            infos.Add(new HighlightInfo(target, rect, null));
                        }
                    }
                }

                // Context-menu highlighting locks onto the first collected element only; the other
                // elements are ignored.
                if (contextMenuHighlight)
                {
                    if (infos.Count > 0)
                    {
                        // Initiates highlight, locks. Locked mode does NOT SHOW ANY menu items.
                        OverlayDrawSurface.HighlightAndLock(infos.First());
                    }
                }
                else
                {
                    // Initiates the highlight ~30 milliseconds later. Used to avoid flicker
                    OverlayDrawSurface.HighlightElements(infos);
                }
                
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Unable to highlight element.", new object[0]);
            }
        }
        
        /// <summary>
        /// Builds the surface on the browser handle, wires group-change handlers, starts matching
        /// and enables the navigation bar. It then resolves the browser window and binds the
        /// floating recorder to it.
        /// </summary>
        public override void Bind(IntPtr remotedBrowserHwnd, Object native, int hostId)
        {
            s_hostId = hostId;
            InitializeRecorder(remotedBrowserHwnd, native);

            TranslationManager.GroupEnabled += new EventHandler<EventArgs>(_translationManager_GroupEnabled);
            TranslationManager.GroupDisabled += new EventHandler<EventArgs>(_translationManager_GroupDisabled);

            TranslatorMatchCache.Start(_recorder.DesignerBrowser, true);

            // Is being bound before initialization so some controls handle this.
            _navigationBar.Enabled = true;

            IntPtr ptrBrowser = IntPtr.Zero;
            // For IE 9 and later, outside Silverlight desktop surfaces, the value in the handle's
            // GWL_USERDATA slot is used as the browser window handle. If that value is zero, or
            // for other surfaces, the handle passed in is used.
            if (RecordingSurfaceType != RecordingSurfaceType.SilverlightDesktopApplication &&
                InternetExplorerActions.MajorVersion >= 9)
            {
                IntPtr ptr = new IntPtr(ArtOfTest.Common.Win32.NativeMethods.User32.GetWindowLong(remotedBrowserHwnd, ArtOfTest.Common.Win32.NativeMethods.User32.GWL_USERDATA));
                ptrBrowser = ptr;
            }
            _ieWindow = ptrBrowser == IntPtr.Zero ? new Window(remotedBrowserHwnd) : new Window(ptrBrowser);
            // The initial address comes from the native object only when it is a
            // ShDocVw.WebBrowserClass; otherwise null is passed.
            var surface = native as ShDocVw.WebBrowserClass;
            FloatingRecorder.Bind(_ieWindow, surface == null ? null : surface.LocationURL, OnInitialized);

            // IMPORTANT - Events should be hooked after "Browser Initialized" event of RecorderHostForm
            // because hooking these events need to happen after the recorder has loaded.
            // Otherwise we will record a Click instead of OpenApplication
            HookCaptureEvents();
        }

        /// <summary>
        /// Tears down roughly in the reverse order of Bind. The surface is shut down last, after
        /// every handler that could call into it has been detached.
        /// </summary>
        public override void UnBind()
        {
            base.UnBind();
            
            DestroySurface();

            TranslatorMatchCache.Shutdown();

            FloatingRecorder.UnBind();
            UnHookCaptureEvents();

            TranslationManager.GroupEnabled -= _translationManager_GroupEnabled;
            TranslationManager.GroupDisabled -= _translationManager_GroupDisabled;

            _recorder.ShutDown();
        }

        /// <summary>
        /// Reports false while the browser shows the intro page whose name is checked here,
        /// whatever the base state, so no steps are recorded against that page.
        /// </summary>
        public override bool IsRecording
        {
            get
            {
                 if (_recorder.DesignerBrowser.Url.EndsWith("TestStudioIntro.htm"))
                {
                    return false;
                }
                 return base.IsRecording;
            }
            set { base.IsRecording = value; }
        }

        /// <summary>
        /// The single entry point for captured commands from DOM, drag-drop, overlay and external
        /// sources; commands failing validation are only traced.
        /// </summary>
        public void OnTranslateCommand(CapturedCommand command)
        {
            // Every command that gets here should have a valid element
            if (PreTranslateValidation(command))
            {
                PerformTranslation(command);
            }
            else
            {
                TraceInfo.Error.WriteLine("Unable to push command for translation. Command failed validation!");
            }
        }

        /// <summary>
        /// Packs the handler arguments into a RecordingInfo for Record.
        /// </summary>
        private void Translate(CommandType comandType, ElementProxy element, Point elementOffset, Object data, Keys modifierKeys)
        {
            RecordingInfo info = new RecordingInfo();
            info.Command = comandType;
            info.Element = element;
            info.Point = elementOffset;
            info.Data = data;
            info.ModifierKeys = modifierKeys;
            Record(info);
        }

        /// <summary>
        /// Resolves the proxy to an Element and its rectangle, then builds an HtmlCapturedCommand.
        /// The point is turned into an offset within that rectangle, the command carries the page
        /// URI, data, modifier keys and jQuery flag, and it goes to OnTranslateCommand. Invalid
        /// proxies and unresolved elements are traced, and exceptions are reported rather than
        /// rethrown.
        /// </summary>
        private void Record(RecordingInfo info)
        {
            try
            {
                if (CheckElementProxy("Record", info.Element))
                {
                    Rectangle rect;
                    Element el = _recorder.GetElementFromProxy(info.Element, true, out rect);
                    if (el != null)
                    {
                        CapturedCommand command = new HtmlCapturedCommand(HtmlCommandType.New (info.Command),
                            el,
                            new ActionPoint(CalculateOffset(rect, info.Point)), null, null, _recorder.DesignerBrowser.PageUri, null, info.Data, info.ModifierKeys);
                        ((HtmlCapturedCommand)command).IsjQueryLoaded = info.Element.IsjQueryObject;
                        command.ElementRect = rect;
                        OnTranslateCommand(command);
                    }
                    else
                    {
                        TraceInfo.Error.WriteLine("Unable to record action. GetElementFromProxy returned null.");
                    }
                }
                else
                {
                    TraceInfo.Error.WriteLine("Unable to record action. ElementProxy is invalid.");
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        /// <summary>
        /// A proxy counts as invalid when it is null, has no LightElement, or has TagNameIndex of
        /// -1; the function name only labels the trace message.
        /// </summary>
        private bool CheckElementProxy(string functionName, ElementProxy proxy)
        {
            if (proxy == null || proxy.LightElement == null || proxy.LightElement.TagNameIndex == -1)
            {
                TraceInfo.Error.WriteLine("{0} - ElementProxy invalid.", functionName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires both a command and its element.
        /// </summary>
        private bool PreTranslateValidation(CapturedCommand command)
        {
            if (command != null && command.Element != null)
                return true;
            return false;
        }

        /// <summary>
        /// Opens the sentence editor for the command's element at 1000 by 600, or shows a warning
        /// when no sentences apply to it.
        /// </summary>
        protected override void PerformVerification(CapturedCommand command)
        {
            var froms = new SentencePresenterUI(null){IsRecorderContext = true};
            froms.Initialize(command.Element, Recorder.DesignerBrowser, TranslationManager);  // Order of initialization is important. See note in class
            if (froms.HasSentences)
                ModalWindow.Show(froms, 1000, 600);
            else
                MessageBoxes.ShowWarningDialog("No sentence editor available for selected element.", MessageBoxButtons.OK);
        }

        /// <summary>
        /// A cloned current URL is made relative to RecorderBaseUrl when it starts with it, then
        /// stamped with the URL compare mode. Example: a base of 20 characters and a URL of 35
        /// leave a 15-character path; with a 4-character query and no fragment, the trim leaves 11
        /// characters. The clone keeps these edits off the surface's own URL.
        /// </summary>
        protected override void PopulateElementDescriptors(AutomationDescriptor desc, out Rectangle[] locations)
        {
            var url = (PageUri)_recorder.CurrentUrl.Clone();
            if (url.EntireUrl.StartsWith(UserSettings.RecorderBaseUrl))
            {
                string path = url.EntireUrl.Remove(0, UserSettings.RecorderBaseUrl.Count());

                if (!String.IsNullOrEmpty(url.Query) || !String.IsNullOrEmpty(url.Fragment))
                {
                    path = path.Remove(path.Count() - url.Query.Count() - url.Fragment.Count());
                }
                url.Path = path;
                url.BaseUrl = UserSettings.RecorderBaseUrl;
            }
            url.CompareMode = UserSettings.UrlRecordMode;


            Rectangle location = Rectangle.Empty;
            // The generator sets location by reference, and it becomes the only entry of
            // locations.
            desc.ElementDescriptors = ElementsGenerator.CreateElementsForDescriptor(url, desc, ref location);
            locations = new[] { location };
            Notify(desc.FriendlyDescription);
        }

        /// <summary>
        /// Resets the address-bar machine before any descriptors are recorded, so a NavigateTo can
        /// be recorded again after them.
        /// </summary>
        protected override void PreRecordDescriptors(AutomationDescriptor[] descriptors)
        {
            TraceInfo.Recording.WriteLine("Transitioning to ReadyToEdit state");
            _navigateToRecordingState = NavigateToRecordingState.ReadyToEdit;
            FloatingRecorder.ResetAddressBarRecording();
        }

        #region Translation

        /// <summary>
        /// Registers an HTML and a Silverlight entry in each of three dictionaries: match
        /// strategies, translator groups and intrinsic translators. Both technologies are therefore
        /// handled the same way by the manager.
        /// </summary>
        internal static TranslationManager CreateTranslationManager(bool identifySeriliazableTypes = true)
        {            
            Dictionary<TechnologyType, MatchTranslatorStrategy> matchtranStrategy = new Dictionary<TechnologyType, MatchTranslatorStrategy>();
            matchtranStrategy.Add(TechnologyType.Html, new MatchTranslatorStrategy());
            matchtranStrategy.Add(TechnologyType.Silverlight, new MatchTranslatorStrategy());

            Dictionary<TechnologyType, TranslatorGroup> groups = new Dictionary<TechnologyType, TranslatorGroup>();
            groups.Add(TechnologyType.Html, new HtmlTranslatorGroup());
            groups.Add(TechnologyType.Silverlight, new SilverlightIntrinsicTranslatorGroup());

            Dictionary<TechnologyType, IActionTranslator> intrinsics = new Dictionary<TechnologyType, IActionTranslator>();
            intrinsics.Add(TechnologyType.Html, new HtmlIntrinsicTranslator());
            intrinsics.Add(TechnologyType.Silverlight, new XamlIntrinsicTranslator());
            return new TranslationManager(groups, intrinsics, matchtranStrategy,identifySeriliazableTypes);
        }
        #endregion

        /// <summary>
        /// With no type given, the highlight translator's control type is used only when its
        /// locator element equals the target. A generic HtmlInputControl is narrowed by the
        /// element's input type. The element is added only if the user accepts the name prompt.
        /// </summary>
        public void AddIndependentElement(ITargetElement element, Type customType)
        {
            if (customType == null)
            {
                TranslatorMatch match = TranslationManager.MatchTranslator(element, TranslatorSupportTypes.Highlight);
                if (match != null && match.LocatorElement != null && match.LocatorElement.Equals(match.TargetElement))
                {
                    customType = match.Translator.ControlType;
                    if (customType == typeof(HtmlInputControl))
                    {
                        customType = HtmlInputControl.GetControlType(((Element)match.TargetElement).InputElementType);
                    }
                }
            }

            // Generate the descriptor using the friendly name..
            bool accept = true;
            string friendlyName = PromptForElementNameOnAdd(element, out accept);

            if (accept)
            {
                ElementDescriptor desc = ElementsGenerator.CreateElementDescriptor(
                    "$$Independent$$", friendlyName, element,
                    _recorder.CurrentUrl, customType);

                Host.AddIndependentElement(desc);

                Notify("Added: " + desc.FindExpressionInfo.FriendlyName);
            }
        }

        public IWebRecordingSurface Recorder
        {
            get { return _recorder; }
        }

        public IntPtr ParentHandle
        {
            get { return _recorder.DesignerBrowser.Handle; }
        }

        public override IRecordingSurface RecordingSurface
        {
            get { return _recorder; }
        }

        public void LoadVerificationBuilder(HighlightInfo info)
        {
            if (info.Element != null)
            {
                var froms = new SentencePresenterUI(null) { IsRecorderContext = true};
                froms.Initialize(info.Element, Recorder.DesignerBrowser, TranslationManager);
                // Order of initialization is important. See note in class
                if (froms.HasSentences)
                    ModalWindow.Show(froms, 1000, 600);
                else
                    MessageBoxes.ShowWarningDialog("No sentence editor available for selected element.", MessageBoxButtons.OK);
            }       
        }

        public void Translate(CapturedCommand command)
        {
            OnTranslateCommand(command);
        }

        /// <summary>
        /// Always returns an empty string; the id passed to Bind is held in s_hostId instead.
        /// </summary>
        public override string HostId
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// Re-enters itself through Invoke when called off the recorder's thread, so the tooltip is
        /// always built on that thread.
        /// </summary>
        public void Notify(string text)
        {
            if (FloatingRecorder.InvokeRequired)
            {
                FloatingRecorder.Invoke(new System.Action(() => Notify(text)));
                return;
            }
            
            var tooltip = new System.Windows.Controls.ToolTip();
            var tooltipContent = new System.Windows.Controls.TextBlock
                    {
                        FontWeight = System.Windows.FontWeights.Bold,
                        Text = text,
                        Padding = new System.Windows.Thickness(5)
                    };

            tooltip.Content = tooltipContent;
            tooltip.StaysOpen = true;
            tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.AbsolutePoint;

            // With AbsolutePoint placement the offsets are screen coordinates, so the tip appears
            // two pixels below the recorder's bottom edge, aligned with its left edge.
            int verticalOffset = FloatingRecorder.Bounds.Bottom +2;

            tooltip.VerticalOffset = verticalOffset;
            tooltip.HorizontalOffset = FloatingRecorder.Left;

            // A one-second key-frame animation holds IsOpen true from 0 seconds and sets it false
            // at 1 second, which closes the tooltip despite StaysOpen.
            var discreteAnimation = new System.Windows.Media.Animation.BooleanAnimationUsingKeyFrames();
            discreteAnimation.Duration = TimeSpan.FromSeconds(1.0);
            tooltip.IsOpen = true;
            discreteAnimation.KeyFrames.Add(
                new DiscreteBooleanKeyFrame(
                    true,
                    KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            discreteAnimation.KeyFrames.Add(
                new DiscreteBooleanKeyFrame(
                    false,
                    KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1))));
            tooltip.BeginAnimation(System.Windows.Controls.ToolTip.IsOpenProperty, discreteAnimation);
        }
    }
}
