using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Holds a document of its own inside a document (the body of a note or a comment) and tells when that
    /// body is replaced.
    /// </summary>
    public abstract class ChildDocumentContainer
    {
        /// <summary>
        /// Gets or sets the document held.
        /// </summary>
        public abstract RadDocument Body { get; set; }

        internal event EventHandler BodyChanging;

        internal event EventHandler BodyChanged;

        /// <summary>
        /// Called before the <see cref="Body" /> is changed.
        /// </summary>
        protected virtual void OnBodyChanging()
        {
            if (this.BodyChanging != null)
            {
                this.BodyChanging(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called after the <see cref="Body" /> is changed.
        /// </summary>
        protected virtual void OnBodyChanged()
        {
            if (this.BodyChanged != null)
            {
                this.BodyChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A marker whose child document (a note's or a comment's body) is tied to the document the marker is in.
    /// </summary>
    internal interface IContainChildDocument
    {
        void SetMainDocument(RadDocument document);

        void OnChildDocumentContainerChanging();

        void OnChildDocumentContainerChanged();
    }
}
