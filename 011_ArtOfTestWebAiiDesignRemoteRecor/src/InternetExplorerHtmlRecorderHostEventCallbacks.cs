/*
 * Answers the recording host's calls for a recorder attached to an Internet Explorer page, acting
 * on the shared surface manager `_rsm`, the user settings and the element mapping that the derived
 * RemoteRecorder sets when it attaches. Work on the surface's controls is marshalled with
 * `_rsm.UIThread.Invoke`, which blocks the host's call until the UI thread has finished. Element
 * lookups run on the calling thread, and each first refreshes the designer browser's DOM tree if
 * it is not loaded, so the lookup sees the current page. A lookup that finds nothing is reported
 * to the user through `_rsm.Notify`.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ImageCapturing;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    public abstract class InternetExplorerHtmlRecorderHostEventCallbacks : IHtmlRecorderHostEventCallbacks
    {
        /// <summary>
        /// RemoteRecorder assigns this from the host when it attaches; UserSettingsChanged updates
        /// it in place through CopyFrom instead of replacing the reference.
        /// </summary>
        internal UserSettings _userSettings;
        /// <summary>
        /// Assigned when RemoteRecorder attaches to a document and set back to null when the
        /// browser quits; every callback here dereferences it.
        /// </summary>
        internal WebRecordingSurfaceManager _rsm;

        /// <summary>
        /// The host's placeholder elements this recorder is mapping to elements of the page.
        /// </summary>
        internal RecorderMapping _mapping = new RecorderMapping();

        public void UserSettingsChanged(UserSettings settings)
        {
            _userSettings.CopyFrom(settings);
        }

        public void TranslatorGroupEnabledChanged(string groupName)
        {
            TraceInfo.Recording.WriteLine("RemoteRecorder.TranslatorGroupEnabledChanged called for " + groupName);

            // Matches the name exactly and case-sensitively, then flips only the first match, so
            // the host's call carries no target state and two calls restore the original; an
            // unknown name changes nothing.
            foreach (TranslatorGroup group in _rsm.TranslationManager.TranslatorGroups)
            {
                if (group.Name.Equals(groupName))
                {
                    group.Enabled = !group.Enabled;
                    TraceInfo.Recording.WriteLine("RemoteRecorder.TranslatorGroupEnabledChanged for '" + groupName + "' to '" + (group.Enabled ? "Enabled" : "Disabled") + "'!");
                    return;
                }
            }
        }

        public void LocateInDom(ElementDescriptor element, bool forceDomVisible)
        {
            // Any failure in the refresh, the lookup or the UI-thread call is shown to the user as
            // an error dialog instead of reaching the host.
            try
            {
                if (!this._rsm.Recorder.IsDomLoaded)
                {
                    this._rsm.Recorder.DesignerBrowser.RefreshDomTree();
                }

                // The lookup's message is discarded; when no element matches, this method does
                // nothing, unlike the highlight methods, which notify the user.
                ArtOfTest.Common.ITargetElement target = ExecutionUtils.GetITargetElementFromDescriptor(this._rsm.Recorder.DesignerBrowser, element, out string _);

                if (target != null)
                {

                    this._rsm.UIThread.Invoke((Action)delegate()
                        {
                            _rsm.LocateInDOM(target);
                        });
                }
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to locate element in the DOM. Error: " + ex.Message);
            }
        }

        public void HighlightOnSurface(ElementDescriptor element)
        {
            // Unlike LocateInDom there is no try/catch here, so exceptions from the refresh, the
            // lookup or the invoke reach the host.
            if (!this._rsm.Recorder.IsDomLoaded)
            {
                this._rsm.Recorder.DesignerBrowser.RefreshDomTree();
            }

            ArtOfTest.Common.ITargetElement target =
                ExecutionUtils.GetITargetElementFromDescriptor(this._rsm.Recorder.DesignerBrowser, element, out string _);

            if (target != null)
            {

                this._rsm.UIThread.Invoke(
                    (Action)delegate()
                        {
                            // Highlighting mode is forced on before the single-element list is
                            // highlighted.
                            this._rsm.NavigationBar.DoToggleHighlighting(true);
                            this._rsm.HighlightElement(new System.Collections.Generic.List<ArtOfTest.Common.ITargetElement>() { target }, false);
                        });
            }
            else
                _rsm.Notify("Can't find Element on Page");
        }

        /// <summary>
        /// As HighlightOnSurface, for the HTML element the find clauses name on the page.
        /// </summary>
        public void HighlightElementOnSurface(string[] findClauses, TechnologyType elementTechType)
        {
            if (!this._rsm.Recorder.IsDomLoaded)
            {
                this._rsm.Recorder.DesignerBrowser.RefreshDomTree();
            }

            // Resolves the raw find clauses directly through the browser's Find as an HTML
            // expression, rather than through a descriptor.
            ArtOfTest.Common.ITargetElement target =
                this._rsm.Recorder.DesignerBrowser.Find.ByExpression(new HtmlFindExpression(findClauses));

            if (target != null)
            {
                this._rsm.UIThread.Invoke(
                    (Action)delegate()
                        {
                            this._rsm.NavigationBar.DoToggleHighlighting(true);
                            this._rsm.HighlightElement(new System.Collections.Generic.List<ArtOfTest.Common.ITargetElement>() { target }, false);
                        });
            }
            else
                _rsm.Notify("Can't find Element on Page");
        }

        /// <summary>
        /// Turns the surface's highlighting on or off, as the navigation bar's button does.
        /// </summary>
        public void EnableHighlighting(bool enable)
        {
            this._rsm.UIThread.Invoke((Action)delegate()
                        {
                            this._rsm.NavigationBar.DoToggleHighlighting(enable);
                        });
        }

        public bool IsRecording()
        {
            return this._rsm.IsRecording;
        }

        /// <summary>
        /// The IE recorder records the page's HTML elements.
        /// </summary>
        public TechnologyType TechType()
        {
            return TechnologyType.Html;
        }

        public void ToggleRecording(bool enable)
        {
            TraceInfo.Recording.WriteLine("RemoteRecorder.ToggleRecording called from Host");

            // Recording state and the listener flag are set together, so listeners are disabled
            // exactly when recording is off; the document is re-initialized only when recording is
            // turned on.
            this._rsm.UIThread.Invoke((Action)delegate()
                        {
                            this._rsm.IsRecording = enable;
                            this._rsm.Recorder.DisableListeners = !enable;

                            this._rsm.NavigationBar.DoToggleRecording(enable);
                            if (enable)
                            {
                                this._rsm.Recorder.InitializeDocument();
                            }
                        });
        }

        /// <summary>
        /// Starts mapping the host's placeholder elements to elements of the page: the recorder holds them and turns
        /// highlighting on, so the user picks the page's element for each.
        /// </summary>
        public void StartMapping(List<INodeData> dummyElements)
        {
            // The placeholders are stored first and highlighting is then enabled, so the user can
            // pick page elements for them.
            this._mapping.Start(dummyElements);
            EnableHighlighting(true);
        }

        public void AddElementsForMapping(List<INodeData> dummyElements)
        {
            // Adding and removing are delegated to RecorderMapping, which decides how duplicates
            // or unknown elements are handled.
            this._mapping.Add(dummyElements);
        }

        public void RemoveMappedElement(INodeData dummyElement)
        {
            this._mapping.Remove(dummyElement);
        }

        public bool IsMapping()
        {
            return this._mapping.IsMapping;
        }

        /// <summary>
        /// Starts recording, so the user records the element the host's image shows.
        /// </summary>
        public void StartImageRecording(ElementImageData data)
        {
            // Has the same effect as the host calling ToggleRecording(true).
            ToggleRecording(true);
        }

        /// <summary>
        /// Looks for the element's image on the page as the browser shows it now and tells the user whether it is there.
        /// </summary>
        public void LocateElementByImage(ElementImageData data)
        {
            // Compares against the surface's current recording target; the outcome is reported
            // only through Notify and not returned to the host.
            if (RecorderImages.IsImageOnHost(this._rsm.RecordingSurface.RecordingTarget, data))
                _rsm.Notify("Element image found on Page");
            else
                _rsm.Notify("Can't find Element image on Page");
        }

        /// <summary>
        /// Brings the browser the recorder is attached to to the front, recording in the Recording mode.
        /// </summary>
        public void ShowRecorderWindow(RecorderMode mode)
        {
            // The window is brought forward on the UI thread first; ToggleRecording then marshals
            // to that thread again in a separate call.
            this._rsm.UIThread.Invoke((Action)delegate()
                        {
                            User32.SetForegroundWindow(this._rsm.ParentHandle);
                        });
            // In any mode other than Recording, the window is only brought to the front.
            if (mode == RecorderMode.Recording)
            {
                ToggleRecording(true);
            }
        }
    }
}
