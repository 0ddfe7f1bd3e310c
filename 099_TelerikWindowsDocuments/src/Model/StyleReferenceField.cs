/*
 * Shows the text of a paragraph found by style name, or with \s that paragraph's list number.
 * FieldsHelperMethods.GetPreviousParagraphWithStyle searches from the field's own paragraph. An
 * empty style name, or no paragraph found, gives the matching error text. A paragraph outside any
 * list gives "0" when the list number is asked for.
 */
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    using Telerik.Windows.Documents.Utils;

    public class StyleReferenceField : CodeBasedField
    {
        public static readonly string FieldType = "STYLEREF";

        public static readonly string InvalidStyleNameError = "No style name specified!";

        public static readonly string NoPrevParagraphWithSuchStyleNameError = "Error! No text of specified style in document.";

        public static readonly FieldPropertyDefinition StyleNameProperty = new FieldPropertyDefinition("StyleName");

        private static readonly string ShouldDisplayBulletSwitch = "\\s";

        /// <summary>
        /// Returned when the list number is asked for but the found paragraph is not in a list.
        /// </summary>
        private static readonly string DefaultDisplayBullet = "0";

        private readonly FieldProperty styleName;
        /// <summary>
        /// A plain flag, so \s is a presence-only switch here. In SequentialField the same switch
        /// takes an argument.
        /// </summary>
        private bool shouldDisplayBullet;

        [XamlSerializable]
        public string StyleName
        {
            get
            {
                return this.styleName.GetValue();
            }
            set
            {
                // The unchanged-value shortcut is skipped when the name holds a nested field.
                if (!this.styleName.IsNestedField && this.styleName.GetValue() == value)
                {
                    return;
                }

                this.styleName.SetValue(value);
                this.InvalidateCode();
            }
        }

        [XamlSerializable]
        public bool ShouldDisplayBullet
        {
            get
            {
                return this.shouldDisplayBullet;
            }
            set
            {
                if (this.shouldDisplayBullet != value)
                {
                    this.shouldDisplayBullet = value;
                    this.InvalidateCode();
                }
            }
        }

        public override string FieldTypeName
        {
            get
            {
                return StyleReferenceField.FieldType;
            }
        }

        public StyleReferenceField()
        {
            this.styleName = new FieldProperty(this, StyleReferenceField.StyleNameProperty);
        }

        protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            this.styleName.SetValue(fieldCodeExpression.FieldArgumentNode);
            // The style name node is stored even when it is null. The flag goes through its
            // setter, so the code is invalidated only when it changes.
            this.ShouldDisplayBullet = fieldCodeExpression.ContainsSwitch(StyleReferenceField.ShouldDisplayBulletSwitch);
        }

        protected override void BuildCodeOverride()
        {
            this.CodeBuilder.SetFieldArgument(this.styleName);

            if (this.ShouldDisplayBullet)
            {
                this.CodeBuilder.AddSwitch(StyleReferenceField.ShouldDisplayBulletSwitch);
            }
        }

        public override void CopyPropertiesFrom(Field fromField)
        {
            base.CopyPropertiesFrom(fromField);

            StyleReferenceField copyFromField = (StyleReferenceField)fromField;
            this.styleName.CopyPropertiesFrom(copyFromField.styleName);
            this.ShouldDisplayBullet = copyFromField.ShouldDisplayBullet;
        }

        protected override DocumentFragment GetResultFragment()
        {
            if (string.IsNullOrEmpty(this.StyleName))
            {
                return this.CreateFragmentFromText(InvalidStyleNameError);
            }

            // The field start's parent is cast to Paragraph so it can be passed as the starting
            // paragraph of the search.
            Paragraph prevParaWithStyle = FieldsHelperMethods.GetPreviousParagraphWithStyle(this.StyleName, this.Document, (Paragraph)this.FieldStart.Parent, false);

            if (prevParaWithStyle == null)
            {
                return this.CreateFragmentFromText(StyleReferenceField.NoPrevParagraphWithSuchStyleNameError);
            }

            // This check must come before the list-number branch, because GetListItemString is
            // called only for paragraphs in a list.
            if (!prevParaWithStyle.IsInList && this.ShouldDisplayBullet)
            {
                return this.CreateFragmentFromText(StyleReferenceField.DefaultDisplayBullet);
            }

            if (this.ShouldDisplayBullet)
            {
                // The list manager builds the paragraph's list item string, and it is returned as
                // plain text.
                return this.CreateFragmentFromText(this.Document.ListManager.GetListItemString(prevParaWithStyle, true));
            }
            else
            {
                // Selects from the paragraph's start to its end and copies it with field results
                // included. Revisions are then stripped, so the result keeps the paragraph's
                // formatting but has no tracked changes.
                DocumentPosition startPosition = new DocumentPosition(this.Document);
                startPosition.MoveToStartOfDocumentElement(prevParaWithStyle);

                DocumentPosition endPosition = new DocumentPosition(this.Document);
                endPosition.MoveToEndOfDocumentElement(prevParaWithStyle);

                DocumentSelection selection = new DocumentSelection(this.Document);
                selection.SetSelectionStart(startPosition);
                selection.AddSelectionEnd(endPosition);

                DocumentFragment rtfFragment = selection.CopySelectedDocumentElementsWithFieldResults(true);
                rtfFragment = rtfFragment.CreateFragmentWithoutRevisions();

                return rtfFragment;
            }
        }

        public override Field CreateInstance()
        {
            return new StyleReferenceField();
        }
    }
}
