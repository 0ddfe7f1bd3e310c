/*
 * Keeps an arbitrary field code as a fragment that the field owns, and always evaluates to a fixed
 * message. Each constructor builds or deep-copies the fragment, and GetCodeFragment returns that
 * same fragment.
 */
using System;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Fields;

namespace Telerik.Windows.Documents.Model
{
    public class NotSupportedField : CodeBasedField
    {
        public static readonly string FieldType = "NOT_SUPPORTED";

        private static readonly string NotSupportedFieldText = "Not supported field expression!";

        /// <summary>
        /// Owned by this field. Fragments passed in are deep-copied, so later edits by the caller
        /// do not reach it.
        /// </summary>
        private DocumentFragment fieldCode;

        public override string FieldTypeName
        {
            get
            {
                return NotSupportedField.FieldType;
            }
        }

        public NotSupportedField()
            : this(string.Empty)
        {
        }

        public NotSupportedField(string fieldCode)
        {
            // The whole code text becomes a single Span.
            this.fieldCode = DocumentFragment.CreateFromInline(new Span(fieldCode));
        }

        public NotSupportedField(DocumentFragment codeFragment)
        {
            this.fieldCode = codeFragment.CreateDeepCopy();
        }

        protected override DocumentFragment GetCodeFragment()
        {
            // Copies the field start's default span style onto every Span in the stored fragment.
            // This changes the stored fragment in place on each call, so the styling carries into
            // what is returned.
            if (this.FieldStart != null && this.FieldStart.DefaultSpanStyle != null)
            {
                foreach (Inline item in this.fieldCode.GetInlines())
                {
                    if (item is Span)
                    {
                        item.CopyPropertiesFromStyle(this.FieldStart.DefaultSpanStyle);
                    }
                }
            }

            return this.fieldCode;
        }

        protected override DocumentFragment GetResultFragment()
        {
            return this.CreateFragmentFromText(NotSupportedFieldText);
        }

        public override void CopyPropertiesFrom(Field fromField)
        {
            base.CopyPropertiesFrom(fromField);

            // Accepts any code-based field and takes a deep copy of that field's CodeFragment.
            CodeBasedField copyFromField = (CodeBasedField)fromField;
            this. fieldCode = copyFromField.CodeFragment.CreateDeepCopy();
        }

        public override Field CreateInstance()
        {
            return new NotSupportedField();
        }
    }
}
