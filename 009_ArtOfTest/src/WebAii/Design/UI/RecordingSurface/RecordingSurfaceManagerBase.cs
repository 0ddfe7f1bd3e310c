using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.TestStudio.BaseUI.UI;
using Window = ArtOfTest.Common.Win32.Window;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// What the web (IE) and the WPF recording surface managers share: the host, the user's settings,
    /// the translation manager and its match cache, the overlay, the floating recorder with its DOM
    /// explorer, highlighting of the matched elements, and the translation of captured commands into
    /// steps recorded in the host's project. Written from the older RecordingSurfaceManager, which
    /// held all of it inline, and from the two managers that derive from it.
    /// </summary>
    internal abstract class RecordingSurfaceManagerBase
    {
        private readonly IRecorderHost _host;
        private readonly UserSettings _userSettings;
        private readonly RecordingSurfaceType _recorderType;
        private WpfDomExplorer _domExplorer;
        private bool _isRecording;
        private bool _highlightElements;

        /// <summary>
        /// Rectangle of the last element highlighted. HighlightTargetElements compares against it
        /// to skip redraws of the same rectangle.
        /// </summary>
        private Rectangle _currentElementRectangle;
        private readonly LinkedList<HighlightInfo> _highlightList = new LinkedList<HighlightInfo>();

        protected FloatingRecorder _floatingRecorder;

        /// <summary>
        /// The DOM explorer is built here, before a derived manager builds the floating recorder
        /// that receives it.
        /// </summary>
        protected RecordingSurfaceManagerBase(RecordingSurfaceType type, IRecorderHost host, UserSettings settings)
        {
            _recorderType = type;
            _host = host;
            _userSettings = settings;
            _domExplorer = new WpfDomExplorer();
        }

        #region Properties

        public IRecorderHost Host
        {
            get { return _host; }
        }

        internal UserSettings UserSettings
        {
            get { return _userSettings; }
        }

        internal RecordingSurfaceType RecordingSurfaceType
        {
            get { return _recorderType; }
        }

        public TranslationManager TranslationManager { get; protected set; }

        internal TranslatorsCache TranslatorMatchCache { get; set; }

        internal WebOverlaySurface OverlayDrawSurface { get; set; }

        internal WpfDomExplorer DomExplorer
        {
            get { return _domExplorer; }
        }

        internal FloatingRecorder FloatingRecorder
        {
            get { return _floatingRecorder; }
            set { _floatingRecorder = value; }
        }

        public virtual bool IsRecording
        {
            get { return _isRecording; }
            set { _isRecording = value; }
        }

        public bool IsHighlightEnabled
        {
            get { return _highlightElements; }
            set { ToggleHighlighting(value); }
        }

        #endregion

        #region What each manager supplies

        /// <summary>
        /// The control whose thread owns the recorder's UI (the floating recorder).
        /// </summary>
        public abstract Control UIThread { get; }

        public abstract IRecordingSurface RecordingSurface { get; }

        public abstract string HostId { get; }

        public abstract void Bind(IntPtr hwnd, object native, int hostId);

        public abstract void DoToggleHighlighting(bool turnOn);

        public abstract void HighlightElement(List<ITargetElement> elements, bool contextMenuHighlight);

        internal abstract void FreezeModeMouseMove(int x, int y);

        /// <summary>
        /// Builds the overlay if none exists.
        /// </summary>
        protected abstract void EnableSurface();

        protected abstract void OnAddToProjectElements(List<ITargetElement> selectedNodes);

        protected abstract void PerformVerification(CapturedCommand command);

        /// <summary>
        /// Fills the descriptor's element descriptors for the current page or application.
        /// </summary>
        protected abstract void PopulateElementDescriptors(AutomationDescriptor desc, out Rectangle[] locations);

        /// <summary>
        /// Runs before descriptors are recorded; nothing by default.
        /// </summary>
        protected virtual void PreRecordDescriptors(AutomationDescriptor[] descriptors)
        {
        }

        /// <summary>
        /// Freeze mode turned on or off from the floating recorder; nothing by default.
        /// </summary>
        internal virtual void OnToggleFreezeMode(bool freezeModeEnabled)
        {
        }

        /// <summary>
        /// Recording turned on or off from the navigation bar.
        /// </summary>
        protected virtual void ToggleRecording(bool recordingState)
        {
            _isRecording = recordingState;
        }

        /// <summary>
        /// Releases what the base holds for the bound target: the DOM explorer's host.
        /// </summary>
        public virtual void UnBind()
        {
            _domExplorer.Controller.UnBind();
        }

        #endregion

        #region Surface

        /// <summary>
        /// Idempotent; safe to call when no overlay exists. Afterwards the overlay is null until
        /// EnableSurface builds a new one.
        /// </summary>
        protected void DestroySurface()
        {
            if (OverlayDrawSurface != null)
            {
                OverlayDrawSurface.Destroy();
                OverlayDrawSurface = null;
            }
        }

        public void ResetSurface()
        {
            DestroySurface();
        }

        /// <summary>
        /// Turning highlighting off with no overlay only stores the flag. Otherwise the overlay is
        /// built if needed, then matching is resumed and the overlay shown, or matching is paused
        /// and the overlay hidden.
        /// </summary>
        protected void ToggleHighlighting(bool turnOn)
        {
            _highlightElements = turnOn;
            if (!_highlightElements && OverlayDrawSurface == null)
                return;

            EnableSurface();

            if (OverlayDrawSurface != null)
            {
                if (turnOn)
                {
                    TranslatorMatchCache.Resume();
                    TranslatorMatchCache.RequestMatch();
                    OverlayDrawSurface.Show();
                }
                else
                {
                    TranslatorMatchCache.Pause();
                    OverlayDrawSurface.Hide();
                }
            }
        }

        /// <summary>
        /// Does nothing while highlighting is off. A cache hit highlights the matched element
        /// together with its matched parents, with the first parent linked as Parent. A cache miss
        /// highlights the bare target without match info. Exceptions are swallowed because this
        /// runs on every mouse move.
        /// </summary>
        protected void HighlightTargetElements(Rectangle rect, ITargetElement target, object context, HighlightStrategy helper)
        {
            if (_highlightElements == false)
                return;

            try
            {
                // Always guard against setting the same rect, otherwise it can cause an endless
                // looping between Invalid messages from the recording surface.
                if (_currentElementRectangle != rect)
                {
                    var hashCode = helper.GetElementHashCode(target, context);
                    if (TranslatorMatchCache.Contains(hashCode))
                    {
                        var currentMatch = TranslatorMatchCache.Lookup(hashCode);
                        if (currentMatch == null)
                            return;

                        _highlightList.Clear();
                        _highlightList.AddLast(new HighlightInfo(currentMatch.TargetElement, rect, null));

                        var parents = helper.GetParentHighlights(currentMatch, context, TranslatorMatchCache.GetAllMatchesForTechnology(target.TechnologyType));
                        if (parents.Count > 0)
                        {
                            _highlightList.Last.Value.Parent = parents.First();
                        }
                        foreach (var parent in parents)
                        {
                            _highlightList.AddLast(parent);
                        }
                        OverlayDrawSurface.HighlightElement(_highlightList.First.Value);
                    }
                    else
                    {
                        // no match, highlight without info.
                        OverlayDrawSurface.HighlightElement(new HighlightInfo(target, rect, null));
                    }

                    _currentElementRectangle = rect;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the floating recorder's DOM explorer on the given element.
        /// </summary>
        public void LocateInDOM(ITargetElement element)
        {
            if (element == null)
            {
                return;
            }
            _floatingRecorder.ToggleDOMExplorer(true);
            _domExplorer.Controller.DisplayTarget(element, false);
        }

        #endregion

        #region Translation

        /// <summary>
        /// Disables groups whose names appear in disabledGroupNames and removes those names from
        /// that same list. Names with no matching group stay in the list. The same manager instance
        /// is returned.
        /// </summary>
        protected TranslationManager SynchronizeTranslatorGroups(TranslationManager translatorManager, List<string> disabledGroupNames)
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

        /// <summary>
        /// Converts a client point into an offset from the element's top-left corner. For example,
        /// a client point of (150,80) on an element at Left 100 and Top 50 gives (50,30).
        /// </summary>
        protected Point CalculateOffset(Rectangle elementRectange, Point clientPoint)
        {
            return new Point(clientPoint.X - elementRectange.Left, clientPoint.Y - elementRectange.Top);
        }

        /// <summary>
        /// Verification commands open the sentence editor instead of recording. For action
        /// commands, translators are tried in turn; the first one that produces a non-null
        /// descriptor has it recorded. Returns false if matching runs out or any exception occurs.
        /// </summary>
        protected bool PerformTranslation(CapturedCommand command)
        {
            try
            {
                if (command.CommandType.CommandCategoryType == ArtOfTest.Common.Design.CommandCategoryType.Verification)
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
                    // count is passed by reference to MatchTranslator. The loop ends when count
                    // reaches zero, when no match is returned, or when a descriptor is recorded.
                    int count = int.MaxValue;
                    while (count > 0)
                    {
                        var match = TranslationManager.MatchTranslator(command.Element, TranslatorSupportTypes.Action, ref count);
                        if (match == null)
                        {
                            return false;
                        }
                        ActionDescriptor descriptor;
                        if (match.Translator.ActionTranslator.TranslateCommand(match.LocatorElement, command, out descriptor))
                        {
                            if (descriptor != null)
                            {
                                RecordDescriptorsInProject(command.RequiresConfirmation, descriptor);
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
        /// Sends the recorded steps to the host's project, which otherwise wouldn't know about them.
        /// Each descriptor gets the user's web settings and its element descriptors first; the host
        /// receives the element rectangles of the last descriptor.
        /// </summary>
        public void RecordDescriptorsInProject(bool requiresConfirmation, params AutomationDescriptor[] descriptors)
        {
            PreRecordDescriptors(descriptors);

            Rectangle[] rects = new Rectangle[0];
            try
            {
                foreach (AutomationDescriptor descriptor in descriptors)
                {
                    if (typeof(IInspectWebSettings).IsAssignableFrom(descriptor.GetType()) == true)
                    {
                        ((descriptor as IInspectWebSettings)).InspectWebSettings(_userSettings);
                    }
                    PopulateElementDescriptors(descriptor, out rects);
                }
                _host.RecordDescriptorsInProject(descriptors, requiresConfirmation, rects);
            }
            catch (System.ServiceModel.CommunicationException cex)
            {
                // A WCF fault mentioning MaxStringContentLength means the step was too large to
                // send. Any other communication failure is reported as the host being unreachable.
                if (cex is System.ServiceModel.FaultException && cex.Message.Contains("MaxStringContentLength"))
                {
                    MessageBoxes.ShowErrorDialog("String exceeds supported length; unable to record step", MessageBoxButtons.OK);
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
        }

        /// <summary>
        /// Records a manual step with the given text (the surface menu's manual step), for the web and the WPF managers.
        /// </summary>
        public void AddManualStep(string stepName)
        {
            RecordDescriptorsInProject(false, new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ManualStepActionDescriptor(stepName));
        }

        /// <summary>
        /// The friendly name of an element added to the project: the generated one, or, when the
        /// user's settings ask for it, the one the user enters (accept is false when cancelled).
        /// </summary>
        protected string PromptForElementNameOnAdd(ITargetElement element, out bool accept)
        {
            Window owner = (_floatingRecorder != null && _floatingRecorder.IsHandleCreated) ? new Window(_floatingRecorder.Handle) : null;
            List<string> names = ElementsGenerator.PromptForElementsNamesOnAdd(new List<ITargetElement> { element },
                _userSettings.PromptNameOnAddElement, out accept, owner, HostId);
            return accept ? names[0] : null;
        }

        #endregion
    }
}
