/*
 * Shared base for fields that point at a bookmark. It holds the bookmark name as the field
 * argument and two flags for the \h and \p switches. It parses and rebuilds those parts of the
 * field code, and gives subclasses the above/below helper and the not-found text.
 */
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model
{
    public abstract class ReferenceFieldBase : CodeBasedField
    {
        internal static readonly string REF_PREFIX = BookmarkRangeStart.HiddenPrefix + "Ref";

        public static readonly FieldPropertyDefinition BookmarkNameProperty = new FieldPropertyDefinition("BookmarkName");

        protected static readonly string ReferenceSourceNotFoundError = "Reference source not found.";

        private static readonly string HyperlinkSwitch = "\\h";
        private static readonly string RelativePositionSwitch = "\\p";

        private static readonly string RelativePositionAbove = "above";
        private static readonly string RelativePositionBelow = "below";

        private readonly FieldProperty bookmarkName;
        /// <summary>
        /// Plain flags rather than FieldProperty holders, so \h and \p are presence-only switches
        /// with no argument.
        /// </summary>
        private bool shouldCreateHyperlink;
        private bool shouldDisplayRelativePosition;

        [XamlSerializable]
        public string BookmarkName
        {
            get
            {
                return this.bookmarkName.GetValue();
            }
            set
            {
                // The unchanged-value shortcut is skipped when the name holds a nested field, so
                // SetValue then always runs.
                if (!this.bookmarkName.IsNestedField && this.bookmarkName.GetValue() == value)
                {
                    return;
                }

                this.bookmarkName.SetValue(value);
                this.InvalidateCode();
            }
        }

        [XamlSerializable(false)]
        public bool ShouldCreateHyperlink
        {
            get
            {
                return this.shouldCreateHyperlink;
            }
            set
            {
                // The code is invalidated only when the flag actually changes.
                if (this.shouldCreateHyperlink != value)
                {
                    this.shouldCreateHyperlink = value;
                    this.InvalidateCode();
                }
            }
        }

        [XamlSerializable(false)]
        public bool ShouldDisplayRelativePosition
        {
            get
            {
                return this.shouldDisplayRelativePosition;
            }
            set
            {
                if (this.shouldDisplayRelativePosition != value)
                {
                    this.shouldDisplayRelativePosition = value;
                    this.InvalidateCode();
                }
            }
        }

        public ReferenceFieldBase()
            : base()
        {
            this.bookmarkName = new FieldProperty(this, ReferenceFieldBase.BookmarkNameProperty);
        }

        protected DocumentFragment GetRelativePositionString(DocumentPosition bookmarkPosition, DocumentPosition currentPosition)
        {
            // Uses DocumentPosition ordering. A bookmark before the field gives "above". An equal
            // or later position gives "below".
            if (bookmarkPosition < currentPosition)
            {
                return this.CreateFragmentFromText(RelativePositionAbove);
            }
            else
            {
                return this.CreateFragmentFromText(RelativePositionBelow);
            }
        }

        protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            // The argument node is stored even when it is null. The flags go through their
            // setters, so the code is invalidated only if a flag changes.
            this.bookmarkName.SetValue(fieldCodeExpression.FieldArgumentNode);
            this.ShouldCreateHyperlink = fieldCodeExpression.ContainsSwitch(ReferenceFieldBase.HyperlinkSwitch);
            this.ShouldDisplayRelativePosition = fieldCodeExpression.ContainsSwitch(ReferenceFieldBase.RelativePositionSwitch);
        }

        protected override void BuildCodeOverride()
        {
            this.CodeBuilder.SetFieldArgument(this.bookmarkName);

            // Each switch is written only while its flag is set, and without an argument.
            if (this.ShouldCreateHyperlink)
            {
                this.CodeBuilder.AddSwitch(ReferenceFieldBase.HyperlinkSwitch);
            }

            if (this.ShouldDisplayRelativePosition)
            {
                this.CodeBuilder.AddSwitch(ReferenceFieldBase.RelativePositionSwitch);
            }
        }

        public override void CopyPropertiesFrom(Field fromField)
        {
            base.CopyPropertiesFrom(fromField);

            ReferenceFieldBase copyFromField = (ReferenceFieldBase)fromField;
            this.bookmarkName.CopyPropertiesFrom(copyFromField.bookmarkName);
            // The flags are copied through their setters, so the copy's code is invalidated when a
            // flag differs.
            this.ShouldCreateHyperlink = copyFromField.ShouldCreateHyperlink;
            this.ShouldDisplayRelativePosition = copyFromField.ShouldDisplayRelativePosition;
        }
    }
}
