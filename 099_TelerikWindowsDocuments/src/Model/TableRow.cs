using System.Windows.Markup;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a row of a <see cref="Table"/>; its children are <see cref="TableCell"/>s.
    /// </summary>
    [ContentProperty("Cells")]
    public class TableRow : DocumentElement
    {
        /// <summary>
        /// Identifies the row height style property; 0 lets the content decide the height.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, TableRowProperties> HeightProperty = new StylePropertyDefinition<double?, TableRowProperties>(
            "Height",
            StylePropertyOptions.AffectsLayout,
            p => p.heightProperty,
            0d);

        private readonly TableRowProperties properties;
        private readonly TableCellCollection cells;
        private bool repeatOnEveryPage;
        private DocumentElementRevisionInfo elementRevisionInfo;

        public TableRow()
        {
            this.properties = new TableRowProperties(this);
            this.cells = new TableCellCollection(this.DocumentElements);
        }

        /// <summary>
        /// Gets the table that contains the row; null while the row is detached.
        /// </summary>
        public Table Table
        {
            get
            {
                return (Table)this.Parent;
            }
        }

        public TableCellCollection Cells
        {
            get
            {
                return this.cells;
            }
        }

        /// <summary>
        /// Gets the index of the row in the grid of its table.
        /// </summary>
        public int GridRowIndex { get; internal set; }

        [XamlSerializable]
        public double Height
        {
            get
            {
                return this.properties.Height;
            }

            set
            {
                this.properties.Height = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the row is repeated at the top of every page the table spans, as
        /// a header row.
        /// </summary>
        [XamlSerializable(false)]
        public bool RepeatOnEveryPage
        {
            get
            {
                return this.repeatOnEveryPage;
            }

            set
            {
                if (this.repeatOnEveryPage != value)
                {
                    this.repeatOnEveryPage = value;
                    this.InvalidateAssociatedBoxesLayout();
                }
            }
        }

        [XamlCompositePropertySerializable]
        public DocumentElementRevisionInfo ElementRevisionInfo
        {
            get
            {
                return this.elementRevisionInfo;
            }

            set
            {
                if (this.elementRevisionInfo != value)
                {
                    this.elementRevisionInfo = value;
                    RadDocument document = this.GetRootDocument();
                    if (document != null)
                    {
                        document.InvalidateRevisionsCache();
                    }
                }
            }
        }

        public bool HasRevisions
        {
            get
            {
                return this.ElementRevisionInfo != null && (this.IsDeleted || this.IsInserted);
            }
        }

        public bool IsDeleted
        {
            get
            {
                return this.ElementRevisionInfo != null && this.ElementRevisionInfo.IsDeleted;
            }
        }

        public bool IsInserted
        {
            get
            {
                return this.ElementRevisionInfo != null && this.ElementRevisionInfo.IsInserted;
            }
        }

        internal override DocumentElementPropertiesBase Properties
        {
            get
            {
                return this.properties;
            }
        }

        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            return new TableRowLayoutBox(this, documentCollection);
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new TableRow();
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            TableRow row = (TableRow)fromElement;
            this.RepeatOnEveryPage = row.RepeatOnEveryPage;
            this.Properties.CopyPropertiesFrom(row.Properties);
        }

        /// <summary>
        /// The cells hear of the move too, because moving the row moves them to another table.
        /// </summary>
        protected override void OnParentChanging()
        {
            base.OnParentChanging();
            foreach (TableCell cell in this.Cells)
            {
                cell.OnTableChanging();
            }
        }

        protected override void OnParentChanged()
        {
            base.OnParentChanged();
            foreach (TableCell cell in this.Cells)
            {
                cell.OnTableChanged();
            }
        }
    }
}
