namespace ArtOfTest.WebAiiVSIP
{
using System.Collections;
using System.ComponentModel.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DOM = ArtOfTest.WebAii.Design.DOM;
using ArtOfTest.WebAii.Design.Execution.Controls;
using ArtOfTest.Common.Design.EventArguments;

    /// <summary>
    /// Tool window pane for the DOM explorer; the control it hosts is shared from the orchestrator
    /// rather than created here, and selections it raises are published to the properties grid.
    /// </summary>
    [Guid("8C6894BB-A905-4396-8F70-2E2172D7A50F")]
    class DomExplorerWindow : ToolWindowPane
    {
        /// <summary>
		/// This is the user control hosted by the tool window; it is exposed to the base class 
		/// using the Window property. Note that, even if this class implements IDispose, we are
		/// not calling Dispose on this object. This is because ToolWindowPane calls Dispose on 
		/// the object returned by the Window property.
		/// </summary>
        Control _control;

        public DomExplorerWindow ()
            : base (null)
        {
            this.Caption = Resources_VS2010.DomExplorerWindowTitle;
            this.BitmapResourceID = 300;
            this.BitmapIndex = 0;

            // The pane hosts the orchestrator's single DOMExplorer instance, so the handler below
            // subscribes on every construction of this pane.
            _control = WebAiiVSIP.Instance.Orchestrator.DOMExplorer;
            WebAiiVSIP.Instance.Orchestrator.DOMExplorer.PropertiesWindowRequest +=new EventHandler<GenericEventArgs<object>>(DOMExplorer_PropertiesWindowRequest);
        }

        void DOMExplorer_PropertiesWindowRequest(object sender, GenericEventArgs<object> e)
        {
            // The properties window is shown before the selection is published so the grid is
            // visible when the new object arrives.
            WebAiiVSIP.Instance.ShowPropertiesWindow();
            TrackSelection(e.Value);
        }

        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public IWin32Window Window
        {
            get { return _control; }
        }

        /// <summary>
        /// Publishes exactly one object as both the selected and the selectable set; a null
        /// argument yields a one-item list holding null.
        /// </summary>
        private void TrackSelection(object select)
        {
#pragma warning disable VSTHRD010
            // Build a container with the selected objects in the environment.
            // SelectionContainer is a handy helper class.
            SelectionContainer selContainer = new SelectionContainer();
            ArrayList selectedObjects = new ArrayList();
            selectedObjects.Add(select);
            selContainer.SelectedObjects = selectedObjects;
            selContainer.SelectableObjects = selectedObjects;

            // Now publish this container as the current selection, we get the service first
            IVsTrackSelectionEx trackSel = GetService(typeof(SVsTrackSelectionEx)) as IVsTrackSelectionEx;
            // The selection service may be unavailable, in which case the selection is silently
            // not published.
            if (trackSel != null)
                trackSel.OnSelectChange(selContainer);
#pragma warning restore VSTHRD010

        }
    }
}
