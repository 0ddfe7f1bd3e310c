namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Aggregates properties for a <see cref="TableRow" />.
    /// </summary>
    public class TableRowProperties : DocumentElementPropertiesBase
    {
        internal StyleProperty<double?, TableRowProperties> heightProperty;

        /// <summary>
        /// Gets or sets the height of the row in DIPs; 0 lets the content decide.
        /// </summary>
        [XamlSerializable]
        public double Height
        {
            get
            {
                return this.heightProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.heightProperty.SetValue(value);
            }
        }

        public TableRowProperties(StyleDefinition owner)
            : base(owner)
        {
        }

        public TableRowProperties(DocumentElement owner)
            : base(owner)
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public TableRowProperties()
        {
        }

        protected override void InitProperties()
        {
            this.heightProperty = new StyleProperty<double?, TableRowProperties>(this, TableRow.HeightProperty);
        }

        protected override DocumentElementPropertiesBase CreateInstance()
        {
            return this.OwnerDocumentElement != null ? new TableRowProperties(this.OwnerDocumentElement) : new TableRowProperties();
        }
    }
}
