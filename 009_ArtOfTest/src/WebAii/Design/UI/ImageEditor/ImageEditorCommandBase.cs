/*
 * Provides the shared ICommand plumbing for image editor commands bound to one
 * ImageEditorContainer. The constructor assigns the editor, which subscribes to its CanEditChanged
 * and DrawStateChanged events, and each of these raises CanExecuteChanged so bound controls
 * requery. Execute lets the editor veto the command through OnCommandExecuting and stores the
 * parameter for the derived ExecuteOverride. It reports OnCommandExecuted only when the override
 * returns without throwing. CanExecute likewise stores its parameter and defers to
 * CanExecuteOverride.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Design.UI;
using System.ComponentModel;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI.ImageEditor
{
    public abstract class ImageEditorCommandBase : System.Windows.Input.ICommand
    {
        #region Properties

        private ImageEditorContainer associatedImageEditor;
        public ImageEditorContainer AssociatedImageEditor
        {
            get { return associatedImageEditor; }
            private set
            {
                if (this.associatedImageEditor != value)
                {
                    // Remember the current CanExecute state so that
                    // CanExecuteChanged can be raised if it changes.
                    bool oldCanExecute = this.CanExecute(null);

                    // Detach from the previously attached editor.
                    if (this.associatedImageEditor != null) this.DetachFromEvents(this.associatedImageEditor);

                    // Update the field to the new editor instance.
                    this.associatedImageEditor = value;

                    // Attach to events in the new editor.
                    if (this.associatedImageEditor != null) this.AttachToEvents(this.associatedImageEditor);

                    // During construction the old value is always false because the field starts
                    // null, so CanExecuteChanged fires here only if the new editor already makes
                    // the command executable.
                    bool newCanExecute = this.CanExecute(null);

                    if(oldCanExecute != newCanExecute)
                        this.OnCanExecuteChanged();
                }
            }
        }
        /// <summary>
        /// Both hold the last parameter passed in and are not cleared afterwards; derived commands
        /// read them inside their overrides.
        /// </summary>
        protected object CurrentCanExecuteParam { get; private set; }
        protected object CurrentExecuteParam { get; private set; }

        #endregion Properties

        #region Constructors

        public ImageEditorCommandBase(ImageEditorContainer imageEditor)
        {
            this.AssociatedImageEditor = imageEditor;
        }

        #endregion Constructors

        #region Methods

        public event EventHandler CanExecuteChanged;

        protected virtual void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                this.CanExecuteChanged(this, EventArgs.Empty);
        }

        public void Execute(object parameter)
        {
            try
            {
                // Execute does not call CanExecute itself. The editor's OnCommandExecuting can
                // cancel by setting Cancel, and then neither the override nor OnCommandExecuted
                // runs.
                CancelEventArgs e = new CancelEventArgs();
                this.AssociatedImageEditor.OnCommandExecuting(e);

                if (e.Cancel == false)
                {
                    this.CurrentExecuteParam = parameter;
                    this.ExecuteOverride();
                    this.AssociatedImageEditor.OnCommandExecuted(new CancelEventArgs());
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and shown; the command is not reported as executed.
                ArtOfTest.Common.TraceInfo.TestStudio.ReportException(ex);
                Telerik.TestStudio.BaseUI.UI.MessageBoxes.ShowErrorDialog(ex.Message);
            }
        }

        protected virtual bool CanExecuteOverride()
        {
            // Default rule: the command is executable whenever an editor is attached; derived
            // commands narrow it.
            return this.AssociatedImageEditor != null;
        }

        protected abstract void ExecuteOverride();

        public bool CanExecute(object parameter)
        {
            if (this.AssociatedImageEditor == null)
                return false;

            // Update the field to the passed parameter value and return
            // the value which is returned by the CanExecuteOverride() method.
            this.CurrentCanExecuteParam = parameter;
            return CanExecuteOverride();
        }

        void DetachFromEvents(ImageEditorContainer imageEditor)
        {
            // A new delegate for the same instance method compares equal to the one that was
            // added, so these removals take off the handlers added in AttachToEvents.
            imageEditor.CanEditChanged -= new EventHandler(imageEditor_CanEditChanged);
            imageEditor.DrawStateChanged -= new EventHandler(imageEditor_DrawStateChanged);
        }

        void AttachToEvents(ImageEditorContainer imageEditor)
        {
            imageEditor.CanEditChanged +=new EventHandler(imageEditor_CanEditChanged);
            imageEditor.DrawStateChanged +=new EventHandler(imageEditor_DrawStateChanged);
        }

        void imageEditor_DrawStateChanged(object sender, EventArgs e)
        {
            // Either editor event only signals a possible change; CanExecute is not recomputed
            // before CanExecuteChanged is raised, so listeners must requery.
            OnCanExecuteChanged();
        }

        void imageEditor_CanEditChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }

        #endregion Methods
    }
}
