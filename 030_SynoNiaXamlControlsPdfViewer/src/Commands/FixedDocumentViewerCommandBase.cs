/*
 * Base for all viewer commands: it holds a required viewer and splits CanExecute into a null check
 * plus an overridable CanExecuteOverride. CanExecuteChanged handlers are forwarded to
 * CommandManager.RequerySuggested instead of being stored per instance. Signalling a change
 * therefore invalidates requery for every subscribed command. Every document change on the viewer
 * triggers that invalidation.
 */
using System;
using Microsoft.UI.Xaml;
using Telerik.Windows.Documents.Utilities;
using System.Windows.Input;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public abstract class FixedDocumentViewerCommandBase : ICommand
    {
        internal const string PdfDocumentExtension = ".pdf";

        private readonly FixedDocumentViewerBase viewer;

        protected FixedDocumentViewerBase Viewer
        {
            get
            {
                return this.viewer;
            }
        }

        public FixedDocumentViewerCommandBase(FixedDocumentViewerBase fixedDocumentViewerBase)
        {
            // Guard throws on a null viewer, so the field is set only to a non-null value.
            Guard.ThrowExceptionIfNull(fixedDocumentViewerBase, "fixedDocumentViewerBase");

            this.viewer = fixedDocumentViewerBase;
            this.viewer.DocumentChanged += this.Viewer_DocumentChanged;
        }

        private void Viewer_DocumentChanged(object sender, EventArgs e)
        {
            this.OnCanExecuteChanged();
        }

        public bool CanExecute(object parameter)
        {
            if (this.Viewer == null)
            {
                return false;
            }

            return this.CanExecuteOverride(parameter);
        }

        /// <summary>
        /// Defaults to true; subclasses narrow it with their own conditions.
        /// </summary>
        public virtual bool CanExecuteOverride(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The default does nothing, so a subclass that does not override Execute is inert.
        /// </summary>
        public virtual void Execute(object parameter)
        {
        }

        /// <summary>
        /// The handlers are attached to CommandManager.RequerySuggested, not kept by this instance.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Asks CommandManager to raise RequerySuggested; this is not a direct call to this
        /// command's handlers.
        /// </summary>
        protected void OnCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
