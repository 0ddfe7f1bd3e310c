using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Utils;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The base class for all command contexts
    /// </summary>
    abstract class DocumentCommandContextBase
    {
        /// <summary>
        /// The default is empty; contexts that need a label override it.
        /// </summary>
        public virtual string DisplayText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Contexts that return false skip both saving and restoring the caret and selection around
        /// the command.
        /// </summary>
        public virtual bool ShouldSaveCaretPositionAndSelection
        {
            get { return true; }
        }

        public RadDocument Document { get; private set; }

        public DocumentPosition CaretPositionBefore { get; set; }

        public DocumentPosition CaretPositionAfter { get; set; }

        public DocumentSelection SelectionBefore { get; set; }

        public DocumentSelection SelectionAfter { get; set; }

        public RevisionInfo RevisionInfo { get; set; }

        /// <summary>
        /// Gets a value indicated whether or not the command is executed for the first time.
        /// </summary>
        public bool IsFirstExecution { get; private set; }

        /// <summary>
        /// True if history is enabled and the context should be tracked.
        /// </summary>
        public bool IsHistoryEnabled { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating if the changes should be tracked.
        /// </summary>
        public bool ShouldTrackChanges { get; set; }

        public DocumentCommandContextBase(RadDocument document)
        {
            // Stays true until the first successful execution calls OnExecuted.
            this.IsFirstExecution = true;
            this.Document = document;
            // Captured when the context is created, so toggling track changes later does not
            // affect this command.
            this.ShouldTrackChanges = document.IsTrackChangesEnabled;
        }

        /// <summary>
        /// Separate from IsFirstExecution so that a failed first run does not run the
        /// initialization a second time.
        /// </summary>
        private bool isContextInitalizedBeforeFirstExecution;

        internal void OnExecuting()
        {
            if (!this.isContextInitalizedBeforeFirstExecution)
            {
                // The history state is sampled once, before the first run.
                this.IsHistoryEnabled = this.Document.History.IsEnabled;
                this.InitializeContextBeforeFirstExecute();
                this.isContextInitalizedBeforeFirstExecution = true;
            }
        }

        internal void OnExecuted()
        {
            this.IsFirstExecution = false;
        }

        /// <summary>
        /// Should be used to store the original values of the command before its first execution.
        /// </summary>
        protected virtual void InitializeContextBeforeFirstExecute()
        {
        }
    }
}
