using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Interaction logic for ExecutionManagerModal.xaml
    /// </summary>
    public partial class ExecutionManagerModal : ModalDialogContentBase, IDisposable
    {

        #region Fields

        private Window parentWindow;
        private UIElement currentChildControl;
        private ExecutionStatus executionStatusControl;

        #endregion

        #region Constructors

        /// <summary>
        /// Hosts either the execution status list or one server's detail view in ContentContainer,
        /// always holding exactly one child at index 0.
        /// </summary>
        public ExecutionManagerModal()
        {
            this.InitializeComponent();

            this.Loaded += ExecutionManagerModal_Loaded;
            // Keeps the ExecutionStatus declared in XAML, so the Back button can restore the same
            // instance later.
            if (ContentContainer.Children.Count > 0)
            {
                // Note: this General.xaml file overrides the control 
                // whenever this gets loaded. The layout logic only works
                // for this file. Design time it'll look different but once
                // loaded will be okay. Change logic to be thicker if this 
                // .xaml file gets used again.
                currentChildControl = ContentContainer.Children[0];
                executionStatusControl = currentChildControl as ExecutionStatus;
            }
        }
        #endregion        

        #region Widget Callbacks

        private void ExecutionManagerModal_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once, so a reload cannot attach Closed twice.
            this.Loaded -= ExecutionManagerModal_Loaded;

            parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                parentWindow.Closed += this.ParentWindow_Closed;
            }

            // The status list is the first view, so the Back button starts hidden.
            OnButtonVisibilityStateChanged(DialogResult.None, false);
        }

        private void ParentWindow_Closed(object sender, EventArgs e)
        {
            this.Dispose();
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// CurrentView is never assigned; the live view is tracked in currentChildControl.
        /// </summary>
        private System.Windows.Controls.UserControl CurrentView { get; set; }

        public void SwapCurrentView(System.Windows.Controls.UserControl newView)
        {
            // Check prevents making btn changes on our own. May not be needed.
            Debug.Assert(newView != null, "New View passed to swap should not be null.");
            if (newView == null) return; // Implies no user changes will be made.

            // Replaces slot 0, assuming the container already holds one child; an empty container
            // would throw here.
            ContentContainer.Children.RemoveAt(0);
            ContentContainer.Children.Insert(0, newView);
            currentChildControl = newView;

            // Back is shown only while a detail view is displayed.
            if (newView is ExecutionStatus)
            {
                OnButtonVisibilityStateChanged(DialogResult.None, false);
            }
            else
            {
                OnButtonVisibilityStateChanged(DialogResult.None, true);
            }
        }

        #endregion

        #region Overrides 
        /// <summary>
        /// The title that appears in the Modal dialogs title bar.
        /// </summary>
        public override string Title
        {
            get
            {
                return "Remote Execution Status";
            }
        }

        /// <summary>
        /// By default all buttons will be hidden. All buttons must 
        /// be explicitly shown by overriding this method.
        /// </summary>
        public override DialogResult[] GetButtons()
        {
            // DialogResult.None is reused as the Back button, with its label set below.
            return new DialogResult[] { DialogResult.None, DialogResult.Cancel };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            switch (button)
            {
                case (DialogResult.None):
                    return "<< Back";
                case (DialogResult.Cancel):
                    return "Close";
            }
            return string.Empty;
        }

        /// <summary>
        /// The default behavior is to return true which will close
        /// the modal dialog and all its content. Return false inside
        /// this method to prevent the modal from closing after user 
        /// input. The user input value will be made availble for processing
        /// should you wish to process it differently. 
        /// </summary>
        /// <param name="prompt">Closing dialog with this button state.</param>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            // Back disposes the detail view first, so its polling and window hook are released,
            // then resumes polling on the status list and swaps it back in.
            if (prompt == DialogResult.None)
            {
                // wipe old content and add the new content
                (currentChildControl as IDisposable)?.Dispose();
                executionStatusControl.StartPolling();
                SwapCurrentView(executionStatusControl);
                // The returned value is passed to the base dialog.
                return true;
            }
            else
            {
                return base.OnPrePrompt(prompt);
            }
        }

        #endregion

        #region IDisposable Support
        
        /// <summary>
        /// Only drops references and the window hook; the child views dispose themselves on window
        /// close.
        /// </summary>
        public void Dispose()
        {
            executionStatusControl = null;
            currentChildControl = null;

            if (parentWindow != null)
            {
                parentWindow.Closed -= this.ParentWindow_Closed;
            }
            parentWindow = null;
        }
        #endregion

    }
}
