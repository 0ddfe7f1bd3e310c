namespace Telerik.Windows.Documents.UI
{
    using System.ComponentModel;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Provides information that describes the editing context like what is the editing context's active editor type and what are the  <see cref="HeaderFooterEditingContext"/>s.
    /// </summary>
    public class EditingContext : INotifyPropertyChanged
    {
        private readonly RadRichTextBox owner;

        private EditingContextTypes type;

        private EditingContext activeEditorEditingContext;

        #region Public Properties

        /// <summary>
        /// Gets the editing context type - Specifies what are the different types the editing type has.
        /// </summary>
        /// <value>The type.</value>
        public EditingContextTypes Type
        {
            get
            {
                return this.type;
            }

            private set
            {
                this.type = value;
                this.OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Gets the header context of the editing context.
        /// </summary>
        /// <value>The header context.</value>
        public HeaderFooterEditingContext HeaderContext
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the footer context of the editing context.
        /// </summary>
        /// <value>The footer context.</value>
        public HeaderFooterEditingContext FooterContext
        {
            get;
            private set;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        internal EditingContext(RadRichTextBox radRichTextBox)
        {
            this.owner = radRichTextBox;

            this.AttachToOwnerEvents();
        }

        internal void SetHeaderContext(HeaderFooterEditingContext context)
        {
            this.ResetHeaderAndFooter();

            this.HeaderContext = context;
        }

        internal void SetFooterContext(HeaderFooterEditingContext context)
        {
            this.ResetHeaderAndFooter();

            this.FooterContext = context;
        }

        internal void ResetHeaderAndFooter()
        {
            this.HeaderContext = null;
            this.FooterContext = null;
        }

        private void AttachToOwnerEvents()
        {
            this.owner.DocumentChanging += this.DocumentChanging;
            this.owner.DocumentChanged += this.DocumentChanged;
            this.owner.Document.CaretPosition.PositionChanged += this.CaretPosition_PositionChanged;
        }

        /// <summary>
        /// Setting Type raises PropertyChanged, so flags are added or removed only when that
        /// changes the value.
        /// </summary>
        private void AddType(EditingContextTypes type)
        {
            if (!this.Type.HasFlag(type))
            {
                this.Type |= type;
            }
        }

        private void RemoveType(EditingContextTypes type)
        {
            if (this.Type.HasFlag(type))
            {
                // The flag is known to be set, so XOR clears it.
                this.Type ^= type;
            }
        }

        /// <summary>
        /// Text is the base type that remains when no other flag applies.
        /// </summary>
        private void ClearType()
        {
            this.Type = EditingContextTypes.Text;
        }

        /// <summary>
        /// Moves the subscription to the new active editor's context and copies its type, keeping
        /// the HeaderFooter flag only while the editor is a header or footer.
        /// </summary>
        internal void SetActiveEditorEditingContext(EditingContext value, DocumentEditorType documentEditorType)
        {
            if (this.Type.HasFlag(EditingContextTypes.HeaderFooter))
            {
                // An existing HeaderFooter flag is kept with the base Text flag while the other
                // flags are dropped, so listeners do not see it turn off and back on.
                this.Type = EditingContextTypes.Text | EditingContextTypes.HeaderFooter;
            }
            else
            {
                this.ClearType();
            }

            if (this.activeEditorEditingContext != null)
            {
                this.activeEditorEditingContext.ClearType();
                this.activeEditorEditingContext.PropertyChanged -= this.ActiveEditorEditingContext_PropertyChanged;
            }

            this.activeEditorEditingContext = value;

            if (value != null)
            {
                this.activeEditorEditingContext.ClearType();
                this.activeEditorEditingContext.PropertyChanged += this.ActiveEditorEditingContext_PropertyChanged;
                // Recomputing the new context's type raises its PropertyChanged, which copies that
                // type into this context through the handler.
                this.activeEditorEditingContext.UpdateType();
            }

            if (documentEditorType == DocumentEditorType.Header || documentEditorType == DocumentEditorType.Footer)
            {
                this.AddType(EditingContextTypes.HeaderFooter);
            }
            else
            {
                this.RemoveType(EditingContextTypes.HeaderFooter);
            }
        }

        private void UpdateType()
        {
            this.UpdateTableType();
        }

        private void UpdateTableType()
        {
            var tableBoxLayout = this.owner.Document.CaretPosition.GetCurrentTableBox();
            // Table applies only when the caret is inside a table whose structure is not fixed.
            if (this.owner.Document.CaretPosition.IsPositionInsideTable && tableBoxLayout != null && tableBoxLayout.AssociatedTable != null && !tableBoxLayout.AssociatedTable.HasFixedStructure)
            {
                this.AddType(EditingContextTypes.Table);
            }
            else
            {
                this.RemoveType(EditingContextTypes.Table);
            }
        }

        /// <summary>
        /// Called when property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void DocumentChanging(object sender, System.EventArgs e)
        {
            // There is no need to update the context when the document is changing
            this.owner.Document.CaretPosition.PositionChanged -= this.CaretPosition_PositionChanged;
        }

        private void DocumentChanged(object sender, System.EventArgs e)
        {
            this.owner.Document.CaretPosition.PositionChanged += this.CaretPosition_PositionChanged;
            this.UpdateType();
        }

        private void CaretPosition_PositionChanged(object sender, System.EventArgs e)
        {
            this.UpdateType();
        }

        /// <summary>
        /// Mirrors the active editor's type and keeps this context's HeaderFooter flag on top of
        /// it.
        /// </summary>
        private void ActiveEditorEditingContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Type.HasFlag(EditingContextTypes.HeaderFooter))
            {
                this.Type = activeEditorEditingContext.Type | EditingContextTypes.HeaderFooter;
            }
            else
            {
                this.Type = activeEditorEditingContext.Type;
            }
        }
    }
}
