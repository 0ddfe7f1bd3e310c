/*
 * Opens an undo group on the document's history for the lifetime of a using block and closes it in
 * Dispose. The group is recorded under displayText, or reverted if Cancel was called. The
 * constructor also begins document modification and a selection update and suspends the caret's
 * change and location events; Dispose ends these in reverse order after it closes the group. The
 * isUndoGroupOpened flag makes the closing work run once and makes Cancel fail after disposal.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.History
{
    /// <summary>
    /// Disposable wrapper of BeginUndoGroup/Ungroup methods from DocumentHistory
    /// </summary>
    internal class UndoGroupScope : IDisposable
    {
        /// <summary>
        /// The RadDocument this Undo Group Scope belongs to.
        /// </summary>
        public RadDocument Document
        {
            get
            {
                return this.document;
            }
        }

        private bool isUndoGroupOpened = false;
        private readonly RadDocument document;
        private readonly string displayText;
        private bool shouldCancel;

        public UndoGroupScope(RadDocument document, string displayText)
        {
            this.document = document;

            // The group opens before the other suspensions and is closed before they are resumed,
            // so its changes are recorded or reverted while those suspensions are still in effect.
            this.Document.History.BeginUndoGroup();
            this.isUndoGroupOpened = true;

            this.displayText = displayText;

            this.Document.BeginModifyingDocument();
            this.Document.Selection.BeginUpdate();

            this.Document.CaretPosition.SuspendChangeEvents();
            this.Document.CaretPosition.SuspendLocationEvents();
        }

        /// <summary>
        /// Closes the open Undo Group if any.
        /// </summary>
        public void Dispose()
        {
            // Calls to Dispose after the first do nothing.
            if (this.isUndoGroupOpened)
            {
                // A canceled scope reverts its changes here, and displayText is not used.
                if (this.shouldCancel)
                {
                    this.Document.History.CancelUndoGroup();
                }
                else
                {
                    this.Document.History.EndUndoGroup(displayText);
                }

                this.isUndoGroupOpened = false;

                this.Document.CaretPosition.ResumeLocationEvents();
                this.Document.CaretPosition.ResumeChangeEvents(true);

                this.Document.Selection.EndUpdate();
                this.Document.EndModifyingDocument();
            }
        }

        /// <summary>
        /// Cancels the command sequence.
        /// </summary>
        public void Cancel()
        {
            // Cancel only marks the scope; the revert happens in Dispose. A second Cancel, or a
            // Cancel after Dispose, throws.
            if (this.isUndoGroupOpened)
            {
                if (!this.shouldCancel)
                {
                    this.shouldCancel = true;
                }
                else
                {
                    throw new InvalidOperationException("Group already canceled");
                }
            }
            else
            {
                throw new InvalidOperationException("Closing group that is already closed");
            }
        }
    }
}
