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
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.Common.Design.EventArguments;

    /// <summary>
    /// Tool window pane for the scenario explorer; both a step selection and an explicit properties
    /// request publish the chosen object to the properties grid.
    /// </summary>
    [Guid("522AAE89-C9D0-4d6e-AA63-324305CA537F")]
    class TestExplorerWindow : ToolWindowPane
    {
	    /// <summary>
	    /// This is the user control hosted by the tool window; it is exposed to the base class 
	    /// using the Window property. Note that, even if this class implements IDispose, we are
	    /// not calling Dispose on this object. This is because ToolWindowPane calls Dispose on 
	    /// the object returned by the Window property.
	    /// </summary>
        Control _control;

        public TestExplorerWindow ()
            : base (null)
        {
            this.Caption = Resources_VS2010.ScenarioExplorerWindowTitle;
            this.BitmapResourceID = 300;
            this.BitmapIndex = 2;

            // The orchestrator's shared ScenarioExplorer is hosted here, and both handlers are
            // attached each time this pane is constructed.
            _control = WebAiiVSIP.Instance.Orchestrator.ScenarioExplorer;
            WebAiiVSIP.Instance.Orchestrator.ScenarioExplorer.AutomationStepSelected +=new EventHandler<AutomationStepSelectedEventArgs>(ScenarioExplorer_AutomationStepSelected);
            WebAiiVSIP.Instance.Orchestrator.ScenarioExplorer.PropertiesWindowRequest += new EventHandler<GenericEventArgs<object>>(ScenarioExplorer_PropertiesWindowRequest);
        }

        void ScenarioExplorer_PropertiesWindowRequest(object sender, GenericEventArgs<object> e)
        {
            // Only an explicit request brings the properties window forward; plain step selection
            // updates the grid without showing it.
            WebAiiVSIP.Instance.ShowPropertiesWindow();
            TrackSelection(e.Value);
        }

        void ScenarioExplorer_AutomationStepSelected(object sender, AutomationStepSelectedEventArgs e)
        {
            // The automation step of the selected item is published, not the selection wrapper
            // itself.
            TrackSelection(e.SelectedStep.AutoStep);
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
        /// Publishes a single object as both the selected and selectable set; passing null
        /// publishes a list holding one null entry.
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
            // When the selection service cannot be obtained, nothing is published and no error is
            // raised.
            if (trackSel != null)
                trackSel.OnSelectChange(selContainer);
#pragma warning restore VSTHRD010
        }

        /// <summary>
        /// Clears the grid by publishing a null selection through the same path.
        /// </summary>
        public void ClearSelection()
        {
            TrackSelection(null);
        }

    }
}
