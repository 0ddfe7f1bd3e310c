using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    /// <summary>
    /// Cites a bibliographic source of the document, named by its tag (CITATION tag), in the document's
    /// bibliography style.
    /// </summary>
    public class CitationField : CodeBasedField
    {
        public static readonly string FieldType = "CITATION";

        public static readonly FieldPropertyDefinition SourceTagNameProperty = new FieldPropertyDefinition("SourceTagName");

        private static readonly string SourceNotFoundError = "Invalid source specified.";

        private readonly FieldProperty sourceTagName;

        public CitationField()
        {
            this.sourceTagName = new FieldProperty(this, CitationField.SourceTagNameProperty);
        }

        public override string FieldTypeName
        {
            get
            {
                return CitationField.FieldType;
            }
        }

        [XamlSerializable]
        public string SourceTagName
        {
            get
            {
                return this.sourceTagName.GetValue();
            }
            set
            {
                if (this.sourceTagName.IsNestedField || this.sourceTagName.GetValue() != value)
                {
                    this.sourceTagName.SetValue(value);
                    this.InvalidateCode();
                }
            }
        }

        protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            this.sourceTagName.SetValue(fieldCodeExpression.FieldArgumentNode);
        }

        protected override void BuildCodeOverride()
        {
            this.CodeBuilder.SetFieldArgument(this.sourceTagName);
        }

        public override void CopyPropertiesFrom(Field fromField)
        {
            base.CopyPropertiesFrom(fromField);
            this.sourceTagName.CopyPropertiesFrom(((CitationField)fromField).sourceTagName);
        }

        protected override DocumentFragment GetResultFragment()
        {
            BibliographicSource source = this.Document != null ? this.Document.GetBibliographicSource(this.SourceTagName) : null;
            if (source == null)
            {
                return this.CreateFragmentFromText(CitationField.SourceNotFoundError);
            }

            return this.CreateFragmentFromText(this.Document.SelectedBibliographicStyle.GetCitation(source));
        }

        public override Field CreateInstance()
        {
            return new CitationField();
        }
    }

    /// <summary>
    /// The bibliography of the document: an entry for each of its bibliographic sources, in the document's
    /// bibliography style.
    /// </summary>
    public class BibliographyField : CodeBasedField
    {
        public static readonly string FieldType = "BIBLIOGRAPHY";

        private static readonly string NoSourcesText = "There are no sources in the current document.";

        public override string FieldTypeName
        {
            get
            {
                return BibliographyField.FieldType;
            }
        }

        protected override DocumentFragment GetResultFragment()
        {
            if (this.Document == null || this.Document.BibliographicSources.Count == 0)
            {
                return this.CreateFragmentFromText(BibliographyField.NoSourcesText);
            }

            DocumentFragment fragment = new DocumentFragment();
            foreach (BibliographicSource source in this.Document.BibliographicSources)
            {
                fragment.Add(this.Document.SelectedBibliographicStyle.GetBibliographyRecord(source));
            }

            fragment.IsLastParagraphClosed = true;
            return fragment;
        }

        public override Field CreateInstance()
        {
            return new BibliographyField();
        }
    }
}
