namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// A section property whose fallback, when neither the section nor its style sets it, is a
    /// document-wide setting (the default page size, margin and orientation, the note numbering),
    /// and only then the definition's default.
    /// </summary>
    internal class SectionCustomStyleProperty<TValue> : StyleProperty<TValue, SectionProperties>
    {
        private readonly StylePropertyDefinition<TValue, DocumentProperties> documentPropertyDefinition;
        private readonly Selector<RadDocument, TValue> documentValueSelector;
        private RadDocument attachedDocument;

        public SectionCustomStyleProperty(
            SectionProperties propertyContainer,
            StylePropertyDefinition<TValue, SectionProperties> propertyDefinition,
            StylePropertyDefinition<TValue, DocumentProperties> documentPropertyDefinition,
            Selector<RadDocument, TValue> documentValueSelector)
            : base(propertyContainer, propertyDefinition)
        {
            this.documentPropertyDefinition = documentPropertyDefinition;
            this.documentValueSelector = documentValueSelector;
        }

        protected override TValue GetDefaultValueOverride()
        {
            RadDocument document = this.GetDocument();
            if (document != null)
            {
                TValue documentValue = this.documentValueSelector(document);
                if (documentValue != null)
                {
                    return documentValue;
                }
            }

            return base.GetDefaultValueOverride();
        }

        internal override void DocumentChangingCallback()
        {
            base.DocumentChangingCallback();
            if (this.attachedDocument != null)
            {
                this.attachedDocument.PropertyValueChanged -= this.Document_PropertyValueChanged;
                this.attachedDocument = null;
            }
        }

        internal override void DocumentChangedCallback()
        {
            this.attachedDocument = this.GetDocument();
            if (this.attachedDocument != null)
            {
                this.attachedDocument.PropertyValueChanged += this.Document_PropertyValueChanged;
            }

            base.DocumentChangedCallback();
        }

        private void Document_PropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
        {
            if (args.PropertyDefinition == this.documentPropertyDefinition)
            {
                this.CheckForValueChange(RadValueSource.Default);
            }
        }

        private RadDocument GetDocument()
        {
            if (this.PropertyContainer.OwnerDocumentElement != null)
            {
                return this.PropertyContainer.OwnerDocumentElement.GetRootDocument();
            }

            return this.PropertyContainer.OwnerStyle != null ? this.PropertyContainer.OwnerStyle.Document : null;
        }
    }
}
