/*
 * Coordinates a browser recording session by routing events between a recording surface, a
 * highlight overlay, a translator match cache, a floating recorder window and a DOM explorer. The
 * constructor builds the translation manager, the floating recorder, the cache and the highlight
 * strategies. Bind then creates the surface, starts the cache and hooks the capture events, and
 * UnBind tears them down. Each user action the surface raises becomes a captured command, which is
 * validated and matched against translators; the resulting descriptors go to the host through
 * RecordDescriptorsInProject. When a browser dialog opens, the current surface is pushed on a
 * stack and replaced by a modal one, and it is popped back when that dialog closes.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Design.UI.TranslatorEditor;
using ArtOfTest.Common.Design.UI.TranslatorEditor.Sentences;
using ArtOfTest.Common.Design.UI.TranslatorEditor.Verifications;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Properties;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.UI.MenuApplications;
using ArtOfTest.WebAii.Design.UI.TranslatorEditor.Verifications;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Window = ArtOfTest.Common.Win32.Window;
using Point = System.Drawing.Point;
using Control = System.Windows.Forms.Control;
using ToolTip = System.Windows.Controls.ToolTip;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Implements both recording manager interfaces for web content. _recorder stays null until
    /// Bind runs, so members that reach the surface, such as ParentHandle, AddIndependentElement or
    /// the navigation handlers, assume Bind has already been called.
    /// </summary>
    internal class RecordingSurfaceManager : IWebRecordingManager, IRecordingManager
    {
        /// <summary>
        /// Holds the last Silverlight app StateHashCode seen in _recorder_SilverlightMouseMove. It
        /// starts empty, so the first differing state hash triggers a cache match request.
        /// </summary>
        string _previousHostState = String.Empty;
        /// <summary>
        /// Tracks recording of address bar navigation. Navigating while the bar is being edited
        /// moves the state from ReadyToEdit through Editing to RecordedNavigateTo.
        /// DocumentCompleted and RecordDescriptorsInProject move it back to ReadyToEdit.
        /// </summary>
        enum NavigateToRecordingState
        {
            ReadyToEdit,
            Editing,
            RecordedNavigateTo
        }
        /// <summary>
        /// Starts at ReadyToEdit, the enum's first member and therefore the field's default value.
        /// </summary>
        NavigateToRecordingState _navigateToRecordingState;

        /// <summary>
        /// The active surface. AttachToPopup and _recorder_WindowClosing swap it, and
        /// HookCaptureEvents and UnHookCaptureEvents must each run on the instance that is current
        /// at that moment.
        /// </summary>
        private IWebRecordingSurface _recorder;
        /// <summary>
        /// Recorders set aside while a modal popup has its own surface. They are restored
        /// last-in, first-out, so the most recently set aside recorder comes back first.
        /// </summary>
        Stack<IWebRecordingSurface> _lastUsedRecorders;
        /// <summary>
        /// Created lazily by EnableSurface and set back to null by DestroySurface, which is why
        /// several handlers test it for null before use.
        /// </summary>
        private WebOverlaySurface _overlaySurface;
        private IBrowserNavigation _navigationBar;
        private WpfDomExplorer _domExplorer;


        /// <summary>
        /// The last rectangle passed to the overlay. HighlightTargetElements skips any rectangle
        /// equal to it.
        /// </summary>
        private Rectangle _currentElementRectangle;
        private bool _isRecording;
        /// <summary>
        /// Set through ToggleHighlighting. While it is false, HighlightTargetElements draws
        /// nothing.
        /// </summary>
        private bool _highlightElements;

        private RecordingSurfaceType _recorderType;
        private TranslationManager _translationManager;
        /// <summary>
        /// Reused for each highlight. The first node is the hovered element and the following nodes
        /// are its parent highlights.
        /// </summary>
        private LinkedList<HighlightInfo> _highlightList;
        private IRecorderHost _host;

        private FloatingRecorder _floatingRecorder;
        /// <summary>
        /// Paused during surface swaps and navigation, then resumed and asked to match again once a
        /// document is ready.
        /// </summary>
        private TranslatorsCache _matchCache;
        private UserSettings _userSettings;
        private HtmlHighlightStrategy _htmlHighlight;
        private SilverlightHighlightStrategy _slHighlight;
        /// <summary>
        /// The window whose rectangle decides in HighlightElement whether an element is already
        /// visible. Bind assigns it.
        /// </summary>
        private Window _ieWindow;

        /// <summary>
        /// The order matters here. The DOM explorer must exist before FloatingRecorder receives it,
        /// and the translation manager must exist before both the cache and the RecordDescriptors
        /// subscription.
        /// </summary>
        public RecordingSurfaceManager(RecordingSurfaceType type, IRecorderHost host, UserSettings settings)
        {
            _host = host;
            _userSettings = settings;
            ElementsGenerator.SetUserSettings(settings);

            InitDomExplorer();

            _recorderType = type;

            _translationManager = CreateTranslationManager();
            // SynchronizeTranslatorGroups removes every matched name from the list the host
            // returned, and it returns the same manager instance.
            _translationManager = SynchronizeTranslatorGroups(_translationManager, host.GetDisabledTranslatorGroupNames());
            _translationManager.RecordDescriptors += new EventHandler<RecordDescriptorsEventArgs>(_translationManager_RecordDescriptors);

            _floatingRecorder = new FloatingRecorder(this, _domExplorer);

            _navigationBar = _floatingRecorder.Navigation;
            // Assigning through the property rather than the field is what subscribes this manager
            // to the navigation bar's events.
            NavigationBar = _navigationBar;

            // The cache is restricted to the HTML and Silverlight intrinsic translator groups.
            _matchCache = new TranslatorsCache(_translationManager, new List<Type>() { typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.HtmlTranslatorGroup), typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.SilverlightIntrinsicTranslatorGroup) });

            _highlightList = new LinkedList<HighlightInfo>();

            _lastUsedRecorders = new Stack<IWebRecordingSurface>();
         
            _slHighlight = new SilverlightHighlightStrategy(this);
            _htmlHighlight = new HtmlHighlightStrategy(this);
        }

        

        /// <summary>
        /// Only the four listed surface types are supported, and each of them gets a non-modal
        /// IERecordingSurface built from the native browser object. Any other type throws
        /// NotImplementedException, so Bind fails before the cache starts.
        /// </summary>
        private void InitializeRecorder(IntPtr hwnd, object native)
        {
            switch (_recorderType)
            {
                case RecordingSurfaceType.Remoted:
                case RecordingSurfaceType.RunToStep:
                case RecordingSurfaceType.HtmlPopup:
                case RecordingSurfaceType.SilverlightDesktopApplication:
                    _recorder = new IERecordingSurface(hwnd, false, this, native);
                    (_recorder as IERecordingSurface).EarlyInit();
                    EnableSurface();
                    break;
                default:
                    throw new NotImplementedException(string.Format("The recording surface '{0}' is not implemented.", _recorderType.ToString()));
            }
        }

        /// <summary>
        /// Subscribes every capture handler on the current _recorder. Each call must be matched by
        /// UnHookCaptureEvents on the same instance before _recorder is replaced; otherwise the old
        /// surface keeps delivering events to this manager. The casts assume that _recorder is an
        /// IERecordingSurface.
        /// </summary>
        private void HookCaptureEvents()
        {
            _recorder.DocumentCompleted += new EventHandler<NavigateToEventArgs>(_recorder_DocumentCompleted);
            _recorder.Navigating += new EventHandler<NavigateToEventArgs>(_recorder_Navigating);
            _recorder.DownloadComplete += new EventHandler(_recorder_DownloadComplete);
            
            // accept all recording events from the remoted surface.
            _recorder.DomMouseOver += new EventHandler<ElementEventArgs>(_recorder_DomMouseOver);                        
            _recorder.Click += new EventHandler<ElementEventArgs>(_recorder_Click);
            _recorder.SetDropDown +=new EventHandler<ElementEventArgs>(_recorder_SetDropDown);
            _recorder.ListBoxSelect += new EventHandler<ElementEventArgs>(_recorder_ListBoxSelect);            
            _recorder.SetText += new EventHandler<ElementEventArgs>(_recorder_SetText);            
            _recorder.Check += new EventHandler<ElementEventArgs>(_recorder_Check);            
            _recorder.DragDrop +=new EventHandler<TranslateCommandEventArgs>(_recorder_DragDrop);
            _recorder.WindowCreated += new EventHandler<WindowEventArgs>(_recorder_WindowCreated);
            _recorder.WindowClosing +=new EventHandler(_recorder_WindowClosing);
            _recorder.UIEvent += new EventHandler<UIEventArgs>(_overlaySurface_UIEvent);            
            _recorder.RightClick +=new EventHandler<ElementEventArgs>(_recorder_RightClick);
            _recorder.DoubleClick += new EventHandler<ElementEventArgs>(_recorder_DoubleClick);
            _recorder.KeyboardEvent += new EventHandler<ElementEventArgs>(_recorder_KeyboardEvent);
            // The Silverlight events are subscribed here and removed in UnHookCaptureEvents.
            _recorder.SilverlightRecorderInitialized += new EventHandler<GenericEventArgs<SilverlightRecorder>>(_recorder_SilverlightRecorderInitialized);
            (_recorder as IERecordingSurface).SilverlightAppRefreshed += new EventHandler<GenericEventArgs<ArtOfTest.WebAii.Silverlight.SilverlightApp>>(_recorder_SilverlightAppRefreshed);
            _recorder.SilverlightCommand += new EventHandler<SilverlightCommandEventArgs>(_recorder_SilverlightCommand);
            _recorder.SilverlightMouseMove += new EventHandler<SilverlightMouseMovedEventArgs>(_recorder_SilverlightMouseMove);
        }

        /// <summary>
        /// Search for a popup window that can be handled by the recording surface.  Otherwise passes control to recording host.
        /// </summary>
        /// <param name="e"></param>
        private void AttachToPopup(Window e)
        {
            TraceInfo.StartFunctionScope("AttachToPopup");

            // Turn off highlighting
            TraceInfo.Trace("DoToggleHighlighting - off");
            // Highlighting is turned off and the cache paused before the swap, so no highlight or
            // match runs against a surface that is being released.
            NavigationBar.DoToggleHighlighting(false);
            TraceInfo.Trace("Pause Match Cache");
            _matchCache.Pause();
            TraceInfo.Trace("Suspend DesignerBrowser");
            _recorder.DesignerBrowser.Suspend();

            // Detaching from the old surface comes first: its own hooks, the overlay, this
            // manager's handlers, and then its references. Only after that is the surface pushed.
            TraceInfo.Trace("_recorder.UnHookEvents");
            _recorder.UnHookEvents();

            TraceInfo.Trace("DestroySurface");
            DestroySurface();
            TraceInfo.Trace("this.UnHookCaptureEvents");
            this.UnHookCaptureEvents();
            
            TraceInfo.Trace("ReleaseAllReferences");
            (_recorder as IERecordingSurface).ReleaseAllReferences();
            TraceInfo.Trace("Enqueue current recorder instance");
            // The pushed instance is what both the failure path below and _recorder_WindowClosing
            // pop to return to the previous recorder.
            _lastUsedRecorders.Push(_recorder);

            // If building the modal surface throws, the code pops the old recorder and undoes the
            // earlier steps in reverse order. The method then returns without refreshing the DOM
            // tree or recording a popup step.
            try
            {
                TraceInfo.Trace("Create a new IERecordingSurface for Modal Popup");
                _recorder = new IERecordingSurface(e.Handle, true, this, null);
            }
            catch (Exception ex)
            {
                TraceInfo.TraceException(ex, "AttachToPopup");
                TraceInfo.Trace("Dequeue current recorder");
                // Recover..go back to last recorder
                _recorder = _lastUsedRecorders.Pop();

                TraceInfo.Trace("Resume DesignerBrowser");
                _recorder.DesignerBrowser.Resume();

                TraceInfo.Trace("MatchCache....");
                _matchCache.Resume();

                TraceInfo.Trace("_recorder.HookEvents");
                _recorder.HookEvents();

                TraceInfo.Trace("this.HookCaptureEvents");
                this.HookCaptureEvents();

                TraceInfo.Trace("this.RequestDocumentInitialize()");
                this.RequestDocumentInitialize();

                return;
            }

            TraceInfo.Trace("No Exception....normal Execution");
            
            TraceInfo.Trace("this.HookCaptureEvents");
            // On success the new modal surface is hooked, told to attach its listener, and has its
            // DOM tree refreshed before matching resumes.
            this.HookCaptureEvents();
            TraceInfo.Trace("this.RequestDocumentInitialize()");
            this.RequestDocumentInitialize();

            TraceInfo.Trace("RefreshDomTree");
            _recorder.DesignerBrowser.RefreshDomTree();
            TraceInfo.Trace("Resume Translator Cache");
            _matchCache.Resume();

            // The Popup-state handler step takes its caption and URL from the new modal surface,
            // not from the surface that was pushed.
            if (_isRecording)
            {
                TraceInfo.Trace("isRecording is on. Record HtmlDialogHandlerDescriptor");
                // Write InfermodalPopup start
                RecordDescriptorsInProject(false, new HtmlDialogHandlerDescriptor(true, _recorder.DesignerBrowser.Window.Caption, _recorder.DesignerBrowser.Url, HandleState.Popup));
            }

            TraceInfo.EndFunctionScope();

        }
        /// <summary>
        /// Removing the handlers works because a delegate built from the same method on the same
        /// target compares equal to the one that was added. It only affects the instance that
        /// _recorder holds right now.
        /// </summary>
        private void UnHookCaptureEvents()
        {
            _recorder.DocumentCompleted -= new EventHandler<NavigateToEventArgs>(_recorder_DocumentCompleted);
            _recorder.Navigating -= new EventHandler<NavigateToEventArgs>(_recorder_Navigating);
            _recorder.DownloadComplete -= new EventHandler(_recorder_DownloadComplete);
            
                // accept all recording events from the remoted surface.
            _recorder.DomMouseOver -= new EventHandler<ElementEventArgs>(_recorder_DomMouseOver);
            _recorder.Click -= new EventHandler<ElementEventArgs>(_recorder_Click);
            _recorder.SetDropDown -= new EventHandler<ElementEventArgs>(_recorder_SetDropDown);
            _recorder.ListBoxSelect -= new EventHandler<ElementEventArgs>(_recorder_ListBoxSelect);
            _recorder.SetText -= new EventHandler<ElementEventArgs>(_recorder_SetText);
            _recorder.Check -= new EventHandler<ElementEventArgs>(_recorder_Check);
            _recorder.DragDrop -= new EventHandler<TranslateCommandEventArgs>(_recorder_DragDrop);
            _recorder.WindowCreated -=new EventHandler<WindowEventArgs>(_recorder_WindowCreated);
            _recorder.WindowClosing -= new EventHandler(_recorder_WindowClosing);
            _recorder.UIEvent -= new EventHandler<UIEventArgs>(_overlaySurface_UIEvent);
            _recorder.DoubleClick -= new EventHandler<ElementEventArgs>(_recorder_DoubleClick);
            _recorder.RightClick -=new EventHandler<ElementEventArgs>(_recorder_RightClick);
            _recorder.KeyboardEvent -= new EventHandler<ElementEventArgs>(_recorder_KeyboardEvent);
            _recorder.SilverlightRecorderInitialized -= new EventHandler<GenericEventArgs<SilverlightRecorder>>(_recorder_SilverlightRecorderInitialized);
            (_recorder as IERecordingSurface).SilverlightAppRefreshed -= new EventHandler<GenericEventArgs<ArtOfTest.WebAii.Silverlight.SilverlightApp>>(_recorder_SilverlightAppRefreshed);
            _recorder.SilverlightCommand -= new EventHandler<SilverlightCommandEventArgs>(_recorder_SilverlightCommand);
            _recorder.SilverlightMouseMove -= new EventHandler<SilverlightMouseMovedEventArgs>(_recorder_SilverlightMouseMove);
        }

        /// <summary>
        /// Safe to call repeatedly. Once the overlay is null, a second call does nothing.
        /// </summary>
        private void DestroySurface()
        {
            if (_overlaySurface != null)
            {
                _overlaySurface.Destroy();
                _overlaySurface = null;
            }
        }

        /// <summary>
        /// Does nothing if the overlay already exists. Otherwise it builds the five menu
        /// applications and a DeltaPosition that WebOverlaySurface receives with them.
        /// </summary>
        private void EnableSurface()
        {
            if (_overlaySurface == null)
            {
                var dragDropApp         = new DragDropApp();
                var jsEvents            = new JavaScriptEventsApp();
                var mouseActions        = new MouseActionsMenuApplication();
                var scrollToVisibleApp  = new ScrollToVisibleApp();
                var snapshot            = new ImageVerificationApp();

                var menuApps = new List<IMenuApplication> { dragDropApp, jsEvents, mouseActions, scrollToVisibleApp, snapshot };
                var overlayModifier = new DeltaPosition();
                // The Silverlight desktop type sets only x0 and y0, to -2, and leaves xf and yf at
                // their defaults. Every other type sets x0 and y0 to -1 and xf and yf to 2.
                if (RecordingSurfaceType == RecordingSurfaceType.SilverlightDesktopApplication)
                {
                    overlayModifier.x0 = -2;
                    overlayModifier.y0 = -2;
                }
                else
                {
                    overlayModifier.x0 = -1;
                    overlayModifier.y0 = -1;
                    overlayModifier.xf = 2;
                    overlayModifier.yf = 2;
                }
                   _overlaySurface = new WebOverlaySurface(this, menuApps, _userSettings, overlayModifier);      
            }
        }

        private void _movementMonitor_WindowMoved(object sender, EventArgs e)
        {
            _overlaySurface.UpdatePosition();
        }

        #region Event Handlers

        /// <summary>
        /// Starts from the first selected node, so an empty selection makes First throw. While the
        /// node parses as a Tag it climbs to the parent Element; a node that is not an Element ends
        /// the walk with null, and then nothing is added. The null custom type lets
        /// AddIndependentElement pick the control type from a translator match.
        /// </summary>
        public void _domExplorer_TreeNodeAddToProjectElements(object sender, ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs e)
        {
            var element = e.SelectedNodes.First();
            while(element != null && element.ParsedElement.ParsingType == ParsedElementType.Tag){
                var htmlElement = element as Element;
                if(htmlElement == null){ 
                    element = null;
                    break;
                }
                else
                {
                    element = htmlElement.Parent;
                }
            }
            if (element!= null)
            {
                AddIndependentElement(element, null);                
            }
        }

        /// <summary>
        /// Browser dialogs are handed to AttachToPopup. Otherwise, only when the User32 major
        /// version is below 6, the window goes to DialogListener. Any remaining window is ignored.
        /// </summary>
        private void _recorder_WindowCreated(object sender, WindowEventArgs e)
        {
            // Popup windows can be
            // MessageBox, FileOpen, ColorDialog, FileSearch, etc....

            if (DesignerBrowser.WindowIsIEDialog(e.Window))
            {
                AttachToPopup(e.Window);
            }
            else if (NativeMethods.User32.MajorVersion < 6)//admittedly we should not enter here, but as a failsafe, we like to enter here if IE8 was explicitly installed. or vista+IE7 is running if this guarantee fails, recording a user event in a file dialog can crash ie7
            {
                ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.DialogListener.AddWindowExternally(e.Window);
            }
        }

        /// <summary>
        /// Only a closing IEModal surface is torn down here. Any other designer type ignores this
        /// event. The teardown mirrors AttachToPopup: record the close step, pause, unhook,
        /// destroy, shut down, then restore the most recently set aside recorder. If none is
        /// set aside, Pop throws.
        /// </summary>
        private void _recorder_WindowClosing(object sender, EventArgs e)
        {
            // Since this is raised once POST IE 8, from IE 8 onwards we clean up now!
            if (_recorder.DesignerBrowser.DesignerType == DesignerBrowserType.IEModal)
            {
                TraceInfo.Trace("RSM._recorder_WindowClosing. DesignerType=IEModal");
                // The Close step is recorded before teardown, while the modal surface and its
                // caption are still reachable.
                if (_isRecording)
                {
                    TraceInfo.Trace("IsRecorder=True");
                    // Write InfermodalPopup start
                    RecordDescriptorsInProject(false, new HtmlDialogHandlerDescriptor(
                        true, _recorder.DesignerBrowser.Window.Caption,
                        HandleState.Close));
                }

                TraceInfo.Trace("Pause TranslatorMatch");
                _matchCache.Pause();

                TraceInfo.Trace("_recorder.UnHookEvents");
                _recorder.UnHookEvents();

                TraceInfo.Trace("this.UnHookCaptureEvents");
                this.UnHookCaptureEvents();

                this.NavigationBar.DoToggleHighlighting(false);

                TraceInfo.Trace("DestroySurface");
                DestroySurface();

                TraceInfo.Trace("Recorder.ShutDown");
                // ShutDown runs only after every hook on the modal surface has been removed and
                // its overlay destroyed.
                _recorder.ShutDown();
                // It is unecessary to attach to any of the 
                // events of this recorder at this point since the last recorder
                // is already doing so, so would could just access it directly.
                // However we try to maintain a standard design model by having
                // this manager always access the recorder via its public interfaces, so as
                // to alleviate future bugs/monitor it's behavior.

                // We would actually achieve some performance by always pushin the 
                // currently used window, but we would need to ensure no potential memory leaks
                // or messing up with the attempt match since its timer is stopped once we hide
                // the surface

                // back to last recorder

                TraceInfo.Trace("Dequeue last recorder");
                // Popping here restores the recorder that AttachToPopup pushed. The steps after it
                // repeat the recovery path there: resume, hook, and request document
                // initialisation.
                _recorder = _lastUsedRecorders.Pop();

                TraceInfo.Trace("Resume DesignerBrowser");
                _recorder.DesignerBrowser.Resume();

                TraceInfo.Trace("Resume matching");
                // Resume the match
                _matchCache.Resume();

                TraceInfo.Trace("_recorder.HookEvents");
                // Hook events after we found the recorder that can handle the Dom
                // (so we don't leak if none are found)
                _recorder.HookEvents();

                TraceInfo.Trace("RSM.HookCaptureEvents");
                this.HookCaptureEvents();
                TraceInfo.Trace("RequestDocumentInitialize");
                RequestDocumentInitialize();
            }
        }

        /// <summary>
        /// Clears highlights whenever the overlay exists. The cache is paused only if highlighting
        /// is on, which is the same condition DocumentCompleted uses to resume it.
        /// </summary>
        private void _recorder_Navigating(object sender, NavigateToEventArgs e)
        {
            TraceInfo.StartFunctionScope("RSM._recorder_Navigating");
            if (_overlaySurface != null)
            {
                _overlaySurface.ClearHighlights();
                if (_highlightElements)
                {
                    _matchCache.Pause();
                }
            }
            // An address bar navigation is recorded only from ReadyToEdit. Leaving the state at
            // RecordedNavigateTo stops further Navigating events from recording again until
            // DocumentCompleted or a recorded step resets it.
            if (_navigateToRecordingState == NavigateToRecordingState.ReadyToEdit && _floatingRecorder.IsEditingAddressBar)
            {
                _navigateToRecordingState = NavigateToRecordingState.Editing;
                _floatingRecorder.RecordNavigateTo();
                TraceInfo.Trace("Transitioning to RecordedNavigateTo state");
                _navigateToRecordingState = NavigateToRecordingState.RecordedNavigateTo;
            }
            TraceInfo.EndFunctionScope();
        }

        private void _recorder_DownloadComplete(object sender, EventArgs e)
        {
            // Request MatchCache
            _matchCache.RequestMatch();
        }

        /// <summary>
        /// Runs after each document load. EnableSurface recreates the overlay if a swap or
        /// reconfiguration destroyed it, so the ClearHighlights call that follows is not made on
        /// null.
        /// </summary>
        private void _recorder_DocumentCompleted(object sender, NavigateToEventArgs e)
        {
            TraceInfo.StartFunctionScope("RSM._recorder_DocumentCompleted");

            TraceInfo.Trace("EnableSurface");
            EnableSurface();

            TraceInfo.Trace("ClearHighlights");
            _overlaySurface.ClearHighlights();

            TraceInfo.Trace("If DomVisible Populate it");
            // The DOM tree is rebuilt only while the explorer is visible, which avoids a full tree
            // walk on every load.
            if (_domExplorer.IsVisible)
            {
                TraceInfo.Trace("DOM is Visible... calling PopulateTree");
                _domExplorer.PopulateTree(_recorder.DesignerBrowser);
            }
            else
            {
                TraceInfo.Trace("DOM is NOT Visible");
            }

            // The cache is resumed only when highlighting is on and it is paused, matching the
            // pause in _recorder_Navigating. A match is requested either way.
            if (_highlightElements == true)
            {
                if (_matchCache.IsPaused == true)
                {
                    TraceInfo.Trace("HighlightElement is TRUE && MatchCache.IsPaused is TRUE. Calling Resume");
                    _matchCache.Resume();
                }
            }

            TraceInfo.Trace("RequestMatch called");
            _matchCache.RequestMatch();

            if (_navigateToRecordingState == NavigateToRecordingState.RecordedNavigateTo)
            {
                TraceInfo.Trace("Transitioning to ReadyToEdit state");
                _navigateToRecordingState = NavigateToRecordingState.ReadyToEdit;
                _floatingRecorder.ResetAddressBarRecording();
            }

            TraceInfo.EndFunctionScope();
        }

        /// <summary>
        /// Keystrokes go through Translate as an Action with the desktop TypeKeys type. Translate
        /// packs the arguments and Record resolves the element and offset.
        /// </summary>
        void _recorder_KeyboardEvent(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.KeyboardEvent");
            this.Translate(new CommandType(CommandCategoryType.Action, BrowserCommandType.NotSet, DesktopCommandType.TypeKeys),
                    e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }

        /// <summary>
        /// This and the following mouse handlers differ only in their BrowserCommandType. Each
        /// passes MouseLeftClick as the desktop type, including the double-click and right-click
        /// handlers.
        /// </summary>
        void _recorder_DoubleClick(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.DoubleClick");
            this.Translate(new CommandType(CommandCategoryType.BrowserMouse, BrowserCommandType.DoubleClick, DesktopCommandType.MouseLeftClick),
                    e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }

        void _recorder_RightClick(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.RightClick");
            this.Translate(new CommandType(CommandCategoryType.BrowserMouse, BrowserCommandType.RightClick, DesktopCommandType.MouseLeftClick),
                        e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }

        void _recorder_Check(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.CheckClick");
            this.Translate(new CommandType(CommandCategoryType.BrowserMouse, BrowserCommandType.Check, DesktopCommandType.MouseLeftClick),
                        e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }

        void _recorder_SetText(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.SetTextClick");
            this.Translate(new CommandType(CommandCategoryType.BrowserMouse, BrowserCommandType.SetText, DesktopCommandType.MouseLeftClick),
                        e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }

        void _recorder_SetDropDown(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.SetDropDown");
            this.Translate(new CommandType(CommandCategoryType.BrowserMouse, BrowserCommandType.SetDropDown, DesktopCommandType.MouseLeftClick),
                        e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }

        void _recorder_ListBoxSelect(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.ListBoxSelect");
            this.Translate(new CommandType(CommandCategoryType.BrowserMouse, BrowserCommandType.ListBoxSelect, DesktopCommandType.MouseLeftClick),
                        e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }

        void _recorder_Click(object sender, ElementEventArgs e)
        {
            TraceInfo.Trace("Translate -> _recorder.Click");
            this.Translate(new CommandType(CommandCategoryType.BrowserMouse, BrowserCommandType.Click, (DesktopCommandType.MouseLeftClick)),
                        e.Element, e.ClientMousePosition, e.Data, e.GetModifierKeys());
        }


         /// <summary>
         /// Rebuilds the command from the event's own command, which is cast to
         /// HtmlCapturedCommand, and passes null where UI events pass graphics. It skips Record and
         /// its proxy check, so the only check left is OnTranslateCommand's validation.
         /// </summary>
         void _recorder_DragDrop(object sender, TranslateCommandEventArgs e)
         {
             TraceInfo.Trace("Translate -> _recorder.DragDrop");
             HtmlCapturedCommand cCommand = e.Command as HtmlCapturedCommand;
             OnTranslateCommand(new HtmlCapturedCommand(cCommand.CommandType, cCommand.Element, 
                 e.Command.XYOffset, e.Command.Element2, e.Command.XYOffset2, cCommand.PageUri, 
                 null, e.Command.Data));
         }


        /// <summary>
        /// A null element is ignored. The rectangle is read from the proxy before the proxy is
        /// checked, and highlighting uses the HTML strategy with the element's frame as context.
        /// </summary>
        void _recorder_DomMouseOver(object sender, ElementEventArgs e)
        {
            if (e.Element == null)
                return;

            Rectangle rect = _recorder.GetElementRectFromProxy(e.Element);

            if (CheckElementProxy("_recorder_DomMouseOver", e.Element))
            {
                this.HighlightTargetElements(rect, e.Element.LightElement, e.Element.Frame, _htmlHighlight);
            }
        }

        void _recorder_SilverlightRecorderInitialized(object sender, GenericEventArgs<SilverlightRecorder> e)
        {
            _matchCache.RequestMatch();
        }

        /// <summary>
        /// The Silverlight element hash from the previous mouse move. The app state is compared
        /// only when this value changes.
        /// </summary>
        private int _prevSLMouseOver;
        void _recorder_SilverlightAppRefreshed(object sender, GenericEventArgs<SilverlightApp> e)
        {
            _matchCache.RequestMatch();
        }

        void _recorder_SilverlightCommand(object sender, SilverlightCommandEventArgs e)
        {
            CapturedCommand command = new ArtOfTest.WebAii.Design.Translation.Silverlight.SilverlightCapturedCommand(e);
            this.PerformTranslation(command);
        }

        /// <summary>
        /// Converts a Silverlight element rectangle from plugin coordinates to browser coordinates
        /// by offsetting it by the plugin rectangle with its borders stripped. For example, an
        /// element at (10,20) inside a plugin whose stripped rectangle starts at (100,200) is
        /// highlighted at (110,220).
        /// </summary>
        void _recorder_SilverlightMouseMove(object sender, SilverlightMouseMovedEventArgs e)
        {
            var rect = e.Rectangle;
            var recorder = sender as SilverlightRecorder;            

            //
            // BrowserRect/Position
            var pluginRect = (_recorder as IERecordingSurface).GetElementRectangle(recorder.PluginElement, recorder.OwnerApp.Plugin.OwnerBrowser.FrameInfo);

            pluginRect = SilverlightHighlightStrategy.StripBorders(recorder.PluginElement, pluginRect);

            rect.Offset(pluginRect.Location);

            //
            // Element
            var findOptions = recorder.OwnerApp.Find;
            // The element is rebuilt from a Uid find expression. Its key XORs the element hash
            // with the app id's hash, so equal hashes in two apps give different keys.
            var vfInfo = new VisualFindInfo(new XamlFindExpression("Uid=" + e.HashCode), findOptions as ArtOfTest.WebAii.Silverlight.VisualFind);
            var elemHash = e.HashCode ^ recorder.AppId.GetHashCode();
            var sle = new ArtOfTest.WebAii.Silverlight.FrameworkElement(vfInfo, elemHash);
            // A new match is requested only when the hovered element changes and the app's state
            // hash differs from the last one seen. This avoids a match on every mouse move.
            if(_prevSLMouseOver != e.HashCode)
            {
                if(recorder.OwnerApp.StateHashCode != this._previousHostState)
                {
                    this._matchCache.RequestMatch();
                    this._previousHostState = recorder.OwnerApp.StateHashCode;
                }
                _prevSLMouseOver = e.HashCode;
            }
            HighlightTargetElements(rect, sle, null, _slHighlight);
        }

        /// <summary>
        /// Refreshes the surface's handles and document and then drops the overlay. The overlay is
        /// rebuilt only if highlighting is on; otherwise DocumentCompleted recreates it later.
        /// </summary>
        private void _navigationBar_ReconfigureRecorderRequested(object sender, EventArgs e)
        {
            this._recorder.RefreshHandles();
            this._recorder.InitializeDocument();
            this.DestroySurface();
            if (this.IsHighlightEnabled)
                this.EnableSurface();
        }

        private void _navigationBar_RecordDialogHandler(object sender, GenericEventArgs<DialogType> e)
        {
            // Removing the dialog handler from nav bar until we had a better UI
        }

        /// <summary>
        /// Unlike the IsRecording setter, this handler also starts or stops DialogListener to
        /// follow the flag.
        /// </summary>
        private void _navigationBar_ToggleRecording(object sender, GenericEventArgs<bool> e)
        {
            _isRecording = e.Value;

            if (_isRecording)
            {
                DialogListener.Start();
            }
            else
            {
                DialogListener.Stop();
            }
        }

        private void _navigationBar_EnableHighlightElement(object sender, HighlightEventArgs e)
        {
            this.ToggleHighlighting(e.IsChecked);
        }

        /// <summary>
        /// The browser action runs unless the event carries a GenericEventArgs&lt;bool&gt; whose
        /// Value is false. When recording is on, the step is recorded in both cases. The Refresh,
        /// GoBack and NavigateStop handlers follow the same rule.
        /// </summary>
        private void _navigationBar_GoFoward(object sender, EventArgs e)
        {
            var genArgs = e as GenericEventArgs<bool>;
            if (genArgs == null || genArgs.Value)
                _recorder.Foward();

            if (this._isRecording)
            {
                RecordDescriptorsInProject(false, new NavigateForwardActionDescriptor());
            }
        }

        private void _navigationBar_Refresh(object sender, EventArgs e)
        {
            var genArgs = e as GenericEventArgs<bool>;
            if (genArgs == null || genArgs.Value)
                _recorder.RefreshBrowser();

            if (this._isRecording)
            {
                RecordDescriptorsInProject(false, new RefreshBrowserActionDescriptor());
            }
        }

        private void _navigationBar_GoBack(object sender, EventArgs e)
        {
            var genArgs = e as GenericEventArgs<bool>;
            if (genArgs == null || genArgs.Value)
                _recorder.Back();

            if (this._isRecording)
            {
                RecordDescriptorsInProject(false, new NavigateBackActionDescriptor());
            }
        }

        private void _navigationBar_NavigateTo(object sender, NavigateToEventArgs e)
        {
            if (e.Uri != null)
            {
                string text;
                if (e.Uri.IsFile)
                {
                    text = e.Uri.LocalPath;
                }
                else
                {
                    text = e.Url;
                }

                if (_isRecording)
                {
                    RecordDescriptorsInProject(false, new NavigateToActionDescriptor(text));
                }
            }
        }

        private void _navigationBar_NavigateStop(object sender, EventArgs e)
        {
            var genArgs = e as GenericEventArgs<bool>;
            if (genArgs == null || genArgs.Value)
                _recorder.NavigateStop();

            if (this._isRecording)
            {
                RecordDescriptorsInProject(false, new StopNavigationActionDescriptor());
            }
        }

        #endregion

        #region Highlight

        /// <summary>
        /// Returns at once while highlighting is off. A cache hit highlights the match together
        /// with its parents, and a miss highlights the bare target. Exceptions are swallowed.
        /// _currentElementRectangle is updated only when the code reaches the end of the block, so
        /// a failed or missed lookup lets the same rectangle be tried again on the next event.
        /// </summary>
        private void HighlightTargetElements(Rectangle rect, ITargetElement target, object context, HighlightStrategy helper)
        {
            if (this._highlightElements == false)
                return;

            try
            {
                //
                // Always guard against setting the same rect, otherwise
                // it can cause an endless looping between Invalid messages
                // from the recording surface...
                if (_currentElementRectangle != rect)
                {
                    var hashCode = helper.GetElementHashCode(target, context);
                    if (this._matchCache.Contains(hashCode))
                    {
                        /////
                        ///// Get match or exit on cache miss.
                        ///// 
                        var currentMatch = _matchCache.Lookup(hashCode);// don't need to protect this, because the lifespan of the cache only matches the lifespan of the surface itself.
                        if (currentMatch == null)
                            return;

                        // The list is rebuilt for each new rectangle. The hovered entry is linked
                        // to the first parent, and only the head entry is passed to the overlay.
                        _highlightList.Clear();
                        _highlightList.AddLast(new HighlightInfo(currentMatch.TargetElement, rect)); //no translatormatch for current highlight, since it isn't from the cache
                        
                        var parents = helper.GetParentHighlights(currentMatch, context, _matchCache.GetAllMatchesForTechnology(target.TechnologyType));
                        if(parents.Count > 0)
                        {
                            _highlightList.Last.Value.Parent = parents.First();
                        }
                        foreach(var parent in parents)
                        {
                            _highlightList.AddLast(parent);
                        }
                        _overlaySurface.HighlightElement(_highlightList.First.Value);
                    }
                    else
                    {
                        // no match, highlight without info.
                        _overlaySurface.HighlightElement(new HighlightInfo(target, rect));
                    }

                    _currentElementRectangle = rect;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Climbs past Region elements to the nearest ancestor that is not a region. It returns
        /// null when the chain of parents runs out while still in regions, and it assumes e itself
        /// is not null.
        /// </summary>
        private Element GetFirstNonRegionParent(Element e)
        {
            var element = e;
            while (element.ElementType == ElementType.Region)
            {
                element = element.Parent;
                if (element == null) break;
            }
            return element;
        }

        /// <summary>
        /// Turning highlighting off when there is no overlay only stores the flag. Turning it on
        /// creates the overlay if needed, resumes the cache, requests a match and shows the
        /// overlay; turning it off pauses the cache and hides the overlay.
        /// </summary>
        private void ToggleHighlighting(bool turnOn)
        {
            _highlightElements = turnOn;
            if (!_highlightElements && _overlaySurface == null)
                return;

            this.EnableSurface();

            if (_overlaySurface != null)
            {
                if (turnOn)
                {
                    _matchCache.Resume();
                    _matchCache.RequestMatch();
                    _overlaySurface.Show();
                }
                else
                {
                    _matchCache.Pause();
                    _overlaySurface.Hide();
                }
            }
        }

        /// <summary>
        /// Disables each group whose name appears in the list and removes that name from the
        /// caller's list. If two groups share one listed name, only the first is disabled. Names
        /// matching no group remain in the list.
        /// </summary>
        private TranslationManager SynchronizeTranslatorGroups(TranslationManager translatorManager, List<string> disabledGroupNames)
        {
            foreach (var group in translatorManager.TranslatorGroups)
            {
                if (disabledGroupNames.Contains(group.Name))
                {
                    disabledGroupNames.Remove(group.Name);
                    group.Enabled = false;
                }
            }
            return translatorManager;
        }

        private void _translationManager_RecordDescriptors(object sender, RecordDescriptorsEventArgs e)
        {
            RecordDescriptorsInProject(false,e.Descriptors);
        }

        /// <summary>
        /// Rematches only once the DOM is loaded. Before that, the next DocumentCompleted requests
        /// a match anyway.
        /// </summary>
        private void _translationManager_GroupDisabled(object sender, EventArgs e)
        {
            if (_recorder.IsDomLoaded)
                _matchCache.ForceMatch();
        }

        private void _translationManager_GroupEnabled(object sender, EventArgs e)
        {
            if (_recorder.IsDomLoaded)
                _matchCache.ForceMatch();
        }

        /// <summary>
        /// Wraps a UI event as an HtmlCapturedCommand using the recorder's current URL and the
        /// event's graphics. The mouse position is used as the event gives it, with no conversion.
        /// </summary>
        void _overlaySurface_UIEvent(object sender, UIEventArgs e)
        {
            OnTranslateCommand(new HtmlCapturedCommand(HtmlCommandType.New(e.CommandType), (e as UIEventArgs).Element
                , e.OffsetMousePosition, null, null,
                _recorder.CurrentUrl, e.Graphics, e.Data));
        }

        /// <summary>
        /// When highlighting is requested, the overlay is shown and the selected nodes are
        /// highlighted; the highlight is locked when a context menu is requested. Otherwise the
        /// overlay is hidden only if global highlighting is off, so an active highlight session
        /// keeps it visible.
        /// </summary>
        public void _domExplorer_TreeNodeSelected(object sender, ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs e)
        {
            if (e.EnableHighlight == true)
            {
                if (_overlaySurface != null)
                {
                    _overlaySurface.Show();
                    if (e.SelectedNodes.Count > 0)
                    {
                        if (e.ShowContextMenu == true)
                        {
                            HighlightElement(e.SelectedNodes, true);
                        }
                        else
                        {
                            HighlightElement(e.SelectedNodes, false);
                        }
                    }
                }
            }
            else if (this.IsHighlightEnabled == false && _overlaySurface != null)
            {
                _overlaySurface.Hide();
            }
        }

        /// <summary>
        /// Marshals the listener attach onto the floating recorder's UI thread. Control.Invoke
        /// blocks until the delegate has run.
        /// </summary>
        public void RequestDocumentInitialize()
        {
            this._floatingRecorder.Invoke(new RequestDocumentInitializeDelegate(() => { 
                                            _recorder.AttachRecordingListener(); }));
        }

        #endregion

        #region Highlighting and translation

        /// <summary>
        /// This function does all the sequences needed to highlight elements and gets called after 
        /// the cache translator has found the elements to highlight.
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="contextMenuHighlight"></param>
        public void HighlightElement(System.Collections.Generic.List<ITargetElement> elements, bool contextMenuHighlight)
        {
            try
            {
                //
                // Get Actions Images from Actions Definitions...
                List<HighlightInfo> highlights = new List<HighlightInfo>();
                // Elements are scrolled into view only when exactly one is selected. With several
                // selected, scrolling to each one would move the page repeatedly.
                bool selectActive = elements.Count == 1;
                foreach (var item in elements)
                {
                    // Tag-parsed nodes get no rectangle. Region elements are replaced by their
                    // nearest non-region ancestor, and only Key-parsed targets read a rectangle
                    // from a proxy.
                    if (item.ParsedElement.ParsingType != ParsedElementType.Tag)
                    {
                        var rect = Rectangle.Empty;
                        var target = item;
                        if (item.TechnologyType == TechnologyType.Html)
                        {
                            //
                            // Element rect
                            var element = item as Element;
                            if (element.ElementType == ElementType.Region)
                                target = GetFirstNonRegionParent(element);
                            else
                                target = element;

                            if (target != null && target.ParsedElement.ParsingType == ParsedElementType.Key)
                            {
                                var elemProxy = _recorder.GetElementProxy(target as Element);
                                if (elemProxy != null)
                                {
                                    rect = _recorder.GetElementRectFromProxy(elemProxy);
                                    // If the element is not wholly inside the browser window's
                                    // rectangle, a single selection is scrolled into view and the
                                    // rectangle is read again so that it reflects the new
                                    // position.
                                    if (_ieWindow.Rectangle.Contains( rect ) == false)
                                    {
                                        if (selectActive)
                                            _recorder.MakeElementVisible(elemProxy);
                                        rect = _recorder.GetElementRectFromProxy(elemProxy);
                                    }
                                }
                            }
                        }
                        else if (item.TechnologyType == TechnologyType.Silverlight)
                        {
                            var sle = item as ArtOfTest.WebAii.Silverlight.FrameworkElement;            
                            var r = sle.GetRectangle();
                            // Silverlight rectangles with an infinite or NaN size cannot be
                            // rounded into a Rectangle, so they become Empty. The filter below
                            // then drops them.
                            if (float.IsInfinity(r.Height) || 
                                float.IsInfinity(r.Width) ||
                                float.IsNaN(r.Height) ||                 
                                float.IsNaN(r.Width))
                            {
                                rect = Rectangle.Empty;
                            }
                            else
                            {
                                rect = SilverlightHighlightStrategy.AppToBrowser(Rectangle.Round(r), (ArtOfTest.WebAii.Silverlight.SilverlightApp)sle.Application);
                            }
                        }
                        // Any rectangle equal to Rectangle.Empty is skipped, including a real
                        // zero-sized one at the origin.
                        if (rect != Rectangle.Empty) highlights.Add(new HighlightInfo(target, rect));
                    }
                }

                // In context-menu mode only the first highlight is locked; without it, all
                // highlights are drawn together.
                if (contextMenuHighlight)
                {
                    if(highlights.Count > 0)
                        _overlaySurface.HighlightAndLock(highlights.First());
                }
                else
                {
                    _overlaySurface.HighlightElements(highlights);
                 }
            }
            catch (System.Exception ex)
            {
                Utils.LogError(ComponentType.RecordingSurface, "HighlightElement", "Unable to highlight element. Error: " + ex.ToString());
            }
        }

        #endregion

        #region Binding 

        /// <summary>
        /// Runs in a fixed order: create the surface and overlay, subscribe the group events, start
        /// the cache on the designer browser, enable the navigation bar, resolve the window to
        /// track, bind the floating recorder, and hook the capture events last.
        /// </summary>
        public void Bind(IntPtr remotedBrowserHwnd, object native, int hostId)
        {
            s_hostId = hostId;
            InitializeRecorder(remotedBrowserHwnd,native);
            _translationManager.GroupEnabled += new EventHandler<EventArgs>(_translationManager_GroupEnabled);
            _translationManager.GroupDisabled += new EventHandler<EventArgs>(_translationManager_GroupDisabled);
            _matchCache.Start(_recorder.DesignerBrowser, true);

            _navigationBar.Enabled = true;


            // Lets select WebAUI's parent window handle, which is the browser UI wrapper,and get its rectangle. 
            // THis handle here will represent the window that our surface must be in charge of
            // If we kept the native IE browser handle, it would not contemplate the toolbars
            // or the parent IE frame's title height, and thus our highlights would be offset incorrect using IE frame's window's rectangle.
            IntPtr parentHandle =  User32.GetParent(remotedBrowserHwnd);
            IntPtr ieFrame = IntPtr.Zero;

            // The IE frame is looked up from the parent window's process only for types other than
            // the Silverlight desktop application and only when the IE major version is at least
            // 9. When no frame is found, the browser handle's own window is used.
            if (RecordingSurfaceType != RecordingSurfaceType.SilverlightDesktopApplication && ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer.InternetExplorerActions.MajorVersion >= 9)
            {
                Window parentWindow = new Window(parentHandle);
                ieFrame = ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer.InternetExplorerActions.GetIEFrameFromProcess(parentWindow.OwnerProcess);
            }
            _ieWindow = (ieFrame == IntPtr.Zero) ? new Window(remotedBrowserHwnd) : new Window(ieFrame);

            // The floating recorder receives the start URL only when the native object is a
            // WebBrowserClass; otherwise it receives null.
            ArtOfTest.ShDocVw.WebBrowserClass w = native as ArtOfTest.ShDocVw.WebBrowserClass;
            _floatingRecorder.Bind(_ieWindow, w == null? null: w.LocationURL);

            HookCaptureEvents();
       
        }

        /// <summary>
        /// Reverses Bind: overlay, cache, floating recorder, capture handlers, group handlers, DOM
        /// explorer handlers, and finally ShutDown on the current surface.
        /// </summary>
        public void UnBind()
        {
            DestroySurface();
            _matchCache.Shutdown();
            _floatingRecorder.UnBind();
            UnHookCaptureEvents();


            _translationManager.GroupEnabled -= new EventHandler<EventArgs>(_translationManager_GroupEnabled);
            _translationManager.GroupDisabled -= new EventHandler<EventArgs>(_translationManager_GroupDisabled);

            if (_domExplorer != null)
            {
                _domExplorer.TreeNodeSelected -= new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs>(_domExplorer_TreeNodeSelected);
                _domExplorer.TreeNodeAddToProjectElements -= new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs>(_domExplorer_TreeNodeAddToProjectElements);
            }
            _recorder.ShutDown();
        }
        #endregion


        /// <summary>
        /// Creates a new explorer and subscribes its two tree handlers, which UnBind later removes.
        /// </summary>
        public void InitDomExplorer()
        {
            _domExplorer = new WpfDomExplorer();
            _domExplorer.TreeNodeSelected += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs>(_domExplorer_TreeNodeSelected);
            _domExplorer.TreeNodeAddToProjectElements += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs>(_domExplorer_TreeNodeAddToProjectElements);
        }

        internal RecordingSurfaceType RecordingSurfaceType
        {
            get { return _recorderType; }
        }

        internal WebOverlaySurface OverlayDrawSurface
        {
            get { return _overlaySurface; }
        }

        /// <summary>
        /// Each assignment of a non-null bar adds all nine handlers. Nothing removes handlers from
        /// a previous bar, and assigning the same bar again subscribes it a second time.
        /// </summary>
        internal IBrowserNavigation NavigationBar
        {
            get { return _navigationBar; }
            set { 
                _navigationBar = value; 
                if(value != null)
                {
                    _navigationBar.NavigateTo += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.NavigateToEventArgs>(_navigationBar_NavigateTo);
                    _navigationBar.NavigateStop += new EventHandler<EventArgs>(_navigationBar_NavigateStop);
                    _navigationBar.GoBack += new EventHandler<EventArgs>(_navigationBar_GoBack);
                    _navigationBar.GoFoward += new EventHandler<EventArgs>(_navigationBar_GoFoward);
                    _navigationBar.ToggleHighlightElement += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.HighlightEventArgs>(_navigationBar_EnableHighlightElement);
                    _navigationBar.RefreshBrowser += new EventHandler<EventArgs>(_navigationBar_Refresh);
                    _navigationBar.ToggleRecording += new EventHandler<GenericEventArgs<bool>>(_navigationBar_ToggleRecording);
                    _navigationBar.RecordDialogHandler += new EventHandler<GenericEventArgs<DialogType>>(_navigationBar_RecordDialogHandler);
                    _navigationBar.ReconfigureRecorderRequested += new EventHandler<EventArgs>(_navigationBar_ReconfigureRecorderRequested);
                }
            }
        }

        /// <summary>
        /// RuntimeIntThread should live in this thread...
        /// </summary>
        public Control UIThread
        {
            // The floating recorder is the control that Notify and RequestDocumentInitialize use
            // to marshal work onto this thread.
            get { return _floatingRecorder; }
        }

        /// <summary>
        /// This function only gets called for captured commands (offsets are ALWAYS point in browser relative)
        /// </summary>
        /// <param name="command"></param>
        public void OnTranslateCommand(CapturedCommand command)
        {
            // Validation checks only that the command and its element are non-null. The success
            // result of PerformTranslation is not used here.
            if (PreTranslateValidation(command))
            {
                PerformTranslation(command);
            }
            else
            {            
                Utils.LogError(ComponentType.RecordingSurface, "OnTranslateCommand", "Unable to push command for translation. Command failed validation!");
            }
        }

        /// <summary>
        /// Bundles one capture event's arguments for Record.
        /// </summary>
        struct RecordingInfo
        {
            public CommandType Command;
            public ElementProxy Element;
            public Point Point;
            public object Data;
            public Keys ModifierKeys;
        }

        delegate void RequestDocumentInitializeDelegate();

        private void Translate(CommandType comandType, ElementProxy element, Point elementOffset, object data, System.Windows.Forms.Keys modifierKeys)
        {
            var x = new RecordingInfo();
            x.Command = comandType;
            x.Element = element;
            x.Point = elementOffset;
            x.Data = data;
            x.ModifierKeys = modifierKeys;
            Record(x);
        }

        /// <summary>
        /// Runs only for a valid proxy. It resolves the proxy to an element and its rectangle, then
        /// builds a command whose offset is relative to the element's top-left corner. Failures and
        /// exceptions are logged rather than thrown.
        /// </summary>
        void Record(RecordingInfo info)
        {
            try
            {
                if (CheckElementProxy("Record", info.Element))
                {
                    Rectangle rect;
                    var element = _recorder.GetElementFromProxy(info.Element, true, out rect);

                    if (element != null)
                    {
                        CapturedCommand command = new HtmlCapturedCommand(HtmlCommandType.New(info.Command), element, 
                                                new ActionPoint(CalculateOffset(rect, info.Point)), null, null, 
                                                _recorder.DesignerBrowser.PageUri, null, info.Data, info.ModifierKeys);
                        command.ElementRect = rect;
                        this.OnTranslateCommand(command);
                    }
                    else
                    {
                        Utils.LogError(ComponentType.RecordingSurface, "Record", "Unable to record action. GetElementFromProxy returned null.");
                    }
                }
                else
                {
                    Utils.LogError(ComponentType.RecordingSurface, "Record", "Unable to record action. ElementProxy is invalid.");
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.RecordingSurface, "Record", ex.ToString());
            }
        }

        /// <summary>
        /// Subtracts the element's top-left corner from the client point. A click at (150,80) on an
        /// element whose rectangle starts at (100,50) gives an offset of (50,30).
        /// </summary>
        private Point CalculateOffset(Rectangle elementRectange, Point clientPoint)
        {
            return new Point(clientPoint.X - elementRectange.Left, clientPoint.Y - elementRectange.Top);
        }

        /// <summary>
        /// A proxy is valid only when it, its LightElement, and a TagNameIndex other than -1 are
        /// all present. Failures are logged under the caller's name.
        /// </summary>
        private bool CheckElementProxy(string functionName, ElementProxy proxy)
        {
            if (proxy != null && proxy.LightElement != null && proxy.LightElement.TagNameIndex != -1)
                return true;
            else
            {
                Utils.LogError(ComponentType.RecordingSurface, functionName, "ElementProxy invalid.");
                return false;
            }
        }



        private bool PreTranslateValidation(CapturedCommand command)
        {
            if (command != null && command.Element != null)
                return true;

            return false;
        }

        /// <summary>
        /// Opens the sentence editor in a 1000 by 600 modal window when the element has sentences,
        /// and shows a warning otherwise.
        /// </summary>
        private void PerformVerification(CapturedCommand command)
        {
            SentencePresenterUI m = new SentencePresenterUI();
            m.Initialize(command.Element, Recorder.DesignerBrowser, _translationManager);
            if (m.HasSentences)
            {
                ModalWindow.Show(m, 1000, 600);
            }
            else
            {
                MessageBoxes.ShowWarningDialog("No sentence editor available for selected element.", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Verification commands open the sentence editor. Any other command loops over translator
        /// matches: a translator that declines, or that accepts but gives a null descriptor, leads
        /// to the next match. The method returns true only after a descriptor has been recorded,
        /// and false when no match is left or an exception occurs.
        /// </summary>
        private bool PerformTranslation(CapturedCommand command)
        {
            try
            {

                if (command.CommandType.CommandCategoryType == CommandCategoryType.Verification)
                {
                    try
                    {
                        PerformVerification(command);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Utils.LogError(ComponentType.Orchestrator, "PerformTranslation", "CommandType=Verification, Exception thrown : " + ex.ToString());
                        return false;
                    }

                }
                else
                {
                    // count starts at int.MaxValue and is passed by reference, so MatchTranslator
                    // can end the loop by reducing it.
                    int count = int.MaxValue;
                    while (count > 0)
                    {
                        var match = _translationManager.MatchTranslator(command.Element, TranslatorSupportTypes.Action, ref count);
                        if (match == null)
                        {
                            return false;
                        }
                        // Use translator's ActionTranslator associated in the marked (common class's) code area
                        ActionDescriptor descriptor;
                        if (match.Translator.ActionTranslator.TranslateCommand( match.LocatorElement, command, out descriptor))
                        {
                            if (descriptor != null)
                            {
                                RecordDescriptorsInProject(command.RequiresConfirmation, descriptor);
                                // We are are done here...
                                return true;
                            }
                            else
                                _host.DebugPrint(string.Format("Translator returned true but descriptor '{0}' was null, Element: {1}, Locator: {2}", match.Translator.GetType().ToString(), match.TargetElement, match.LocatorElement)); 
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.Orchestrator, "PerformTranslation", "Unexpected exception :" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// This funciton basically sends the recorded action back to the remoted encapsulated
        /// automation, that otherwise wouldn't know about the recorded descriptors.
        /// </summary>
        /// <param name="requiresConfirmation"></param>
        /// <param name="descriptors"></param>
        public void RecordDescriptorsInProject(bool requiresConfirmation, params AutomationDescriptor[] descriptors)
        {
            TraceInfo.StartFunctionScope("RSM.RecordDescriptorsInProject");
            TraceInfo.Trace("Transitioning to ReadyToEdit state");
            // Any recorded step resets the address bar state, so a later Navigating during editing
            // can record again.
            _navigateToRecordingState = NavigateToRecordingState.ReadyToEdit;
            _floatingRecorder.ResetAddressBarRecording();

            // Each descriptor overwrites rects, so the host receives only the rectangles produced
            // for the last descriptor.
            Rectangle[] rects = new Rectangle[0];
            try
            {
                foreach (AutomationDescriptor descriptor in descriptors)
                {
                    if (typeof(IInspectWebSettings).IsAssignableFrom(descriptor.GetType()) == true)
                    {
                        ((descriptor as IInspectWebSettings)).InspectWebSettings(_userSettings);
                    }

                    // Add the uri/step, into the element descriptor
                    // The uri recording style might have been changed in the configuration,in that case we should not try to change this while recording.
                    var cu = (PageUri)_recorder.CurrentUrl.Clone();
                    cu.CompareMode = _userSettings.UrlRecordMode;
                    descriptor.ElementDescriptors = ElementsGenerator.CreateElementsForDescriptor(cu, descriptor, out rects);
                    Notify(descriptor.FriendlyDescription);
                }
                _host.RecordDescriptorsInProject(descriptors, requiresConfirmation, rects);
            }
            catch (System.ServiceModel.CommunicationException cex)
            {
                // A fault mentioning MaxStringContentLength gets its own message. Any other
                // communication failure is reported as the host being unreachable, and other
                // exceptions are only written to the trace.
                if (cex is System.ServiceModel.FaultException && cex.Message.Contains("MaxStringContentLength"))
                {
                    MessageBoxes.ShowErrorDialog("String exceeds supported length; unable to record step", System.Windows.Forms.MessageBoxButtons.OK);
                }
                else
                {
                    MessageBoxes.ShowErrorDialog("Recorder client is unable to communicate with the recording host. Possibly the recording host has been closed.", MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            TraceInfo.EndFunctionScope();
        }

        /// <summary>
        /// Builds one strategy, one translator group and one action translator for each of the two
        /// technologies, HTML and Silverlight.
        /// </summary>
        internal static TranslationManager CreateTranslationManager()
        {
            var strategies = new Dictionary<TechnologyType, MatchTranslatorStrategy>();
            strategies.Add(TechnologyType.Html, new MatchTranslatorStrategy());
            strategies.Add(TechnologyType.Silverlight, new MatchTranslatorStrategy());

            var translatorGroups = new Dictionary<TechnologyType, TranslatorGroup>();
            translatorGroups.Add(TechnologyType.Html, new IntrinsicTranslators.HtmlTranslatorGroup());
            translatorGroups.Add(TechnologyType.Silverlight, new SilverlightIntrinsicTranslatorGroup());

            var actionTranslators = new Dictionary<TechnologyType, IActionTranslator>();
            actionTranslators.Add(TechnologyType.Html, new IntrinsicTranslators.HtmlIntrinsicTranslator());
            actionTranslators.Add(TechnologyType.Silverlight, new XamlIntrinsicTranslator());

            return new TranslationManager(translatorGroups, actionTranslators, strategies);
        }

        #region IRecordingManager Members

        /// <summary>
        /// This event must come with the points rel to the browser rectangle, not the client...
        /// </summary>
        /// <param name="e"></param>
        public void AddIndependentElement(ITargetElement e, Type customType)
        {
            // Without a given type, the control type comes from the first translator match with no
            // support filter. If nothing matches, it stays null.
            if (customType == null)
            {
                var translate = this.TranslationManager.MatchTranslator(e, TranslatorSupportTypes.None);
                if (translate != null)
                {
                    customType = translate.Translator.ControlType;
                }
            }

            ElementDescriptor descriptor = ElementsGenerator.CreateElementDescriptor("$$Independent$$",e, _recorder.CurrentUrl, customType);            
            _host.AddIndependentElement(descriptor);
            Notify("Added: " + descriptor.FindExpressionInfo.FriendlyName);
        }

        public bool IsHighlightEnabled
        {
            get { return _highlightElements; }
            // Goes through ToggleHighlighting, so setting this also shows or hides the overlay and
            // resumes or pauses the cache.
            set { this.ToggleHighlighting(value); }
        }

        public bool IsRecording
        {
            get
            {
                return _isRecording;
            }
            // Only sets the flag. Unlike the navigation bar toggle, it does not start or stop
            // DialogListener.
            set
            {
                _isRecording = value;
            }
        }

        public IRecorderHost Host
        {
            get
            {
                return _host;
            }
        }

        public TranslationManager TranslationManager
        {
            get { return _translationManager; }
        }

        public void ForceTranslatorCacheUpdate()
        {
            _matchCache.ForceMatch();
        }


        public IWebRecordingSurface Recorder
        {
            get { return _recorder; }
        }

        public void ResetSurface()
        {
            DestroySurface();
        }

        public IntPtr ParentHandle
        {
            // Reads through _recorder, so it needs a bound recorder.
            get { return _recorder.DesignerBrowser.Handle; }
        }

        #endregion

        #region Web Implementation of IRecorderSurface

        /// <summary>
        /// A null element is ignored. Otherwise the DOM explorer is opened first and the matching
        /// tree node is then highlighted.
        /// </summary>
        public void LocateInDOM(ITargetElement element)
        {
            if (element == null)
            {
                return;
            }
            _floatingRecorder.ToggleDOMExplorer(true);
            _domExplorer.HighlightTreeNode(element);
        }

        public IRecordingSurface RecordingSurface
        {
            get { return _recorder; }
        }

        #endregion

        private static int s_hostId;

        /// <summary>
        /// Does the same work as PerformVerification for an element taken from a highlight, and
        /// does nothing when the element is null.
        /// </summary>
        public void LoadVerificationBuilder(HighlightInfo info)
        {
            if (info.Element != null)
            {
                SentencePresenterUI m = new SentencePresenterUI();
                m.Initialize(info.Element, Recorder.DesignerBrowser, _translationManager);
                if (m.HasSentences)
                {
                    ModalWindow.Show(m, 1000, 600);
                }
                else
                {
                    MessageBoxes.ShowWarningDialog("No sentence editor available for selected element.", MessageBoxButtons.OK);
                }
            }
        }

        public void Translate(CapturedCommand command)
        {
            OnTranslateCommand(command);
        }

        internal UserSettings UserSettings
        {
            get { return _userSettings; }
        }


        #region Notifications
        /// <summary>
        /// Calls from other threads re-enter Notify on the floating recorder's thread. The tooltip
        /// is placed 2 pixels below the recorder and aligned with its left edge. StaysOpen keeps it
        /// from closing on its own, so the key frames close it: open at 0 seconds, closed at 1
        /// second.
        /// </summary>
        public void Notify(string text)
        {
            if (_floatingRecorder.InvokeRequired)
            {
                _floatingRecorder.Invoke(new Action(() => { Notify(text); }));
            }
            else
            {
                var tip = new ToolTip();
                var content = new TextBlock();
                content.FontWeight = System.Windows.FontWeights.Bold;
                content.Text = text;
                content.Padding = new Thickness(5);
                tip.Content = content;
                tip.StaysOpen = true;
                tip.Placement = System.Windows.Controls.Primitives.PlacementMode.AbsolutePoint;
                tip.VerticalOffset = _floatingRecorder.Bounds.Bottom + 2;
                tip.HorizontalOffset = _floatingRecorder.Left;
                var visibility = new System.Windows.Media.Animation.BooleanAnimationUsingKeyFrames();
                visibility.Duration = TimeSpan.FromSeconds(1);
                tip.IsOpen = true;
                visibility.KeyFrames.Add(new System.Windows.Media.Animation.DiscreteBooleanKeyFrame(true, System.Windows.Media.Animation.KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
                visibility.KeyFrames.Add(new System.Windows.Media.Animation.DiscreteBooleanKeyFrame(false, System.Windows.Media.Animation.KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1))));
                tip.BeginAnimation(ToolTip.IsOpenProperty, visibility);
            }
        }

        #endregion
    }
}
