/*
 * Shows the total page count, taken as the page number of the last section layout box of the main
 * document. SaveState records the count when pagination information is asked for. RestoreState
 * loads it into cachedPagesNumber, and GetResultFragment uses it once in place of reading the
 * layout.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    public class NumPagesField : CodeBasedField
    {
        private const string CachedPagesNumberKey = "CachedPagesNumber";

        public static readonly string FieldType = "NUMPAGES";
        /// <summary>
        /// Null means no saved count, so the next evaluation reads the layout.
        /// </summary>
        private int? cachedPagesNumber;

        public override string FieldTypeName
        {
            get
            {
                return NumPagesField.FieldType;
            }
        }

        public override Field CreateInstance()
        {
            return new NumPagesField();
        }

        protected override DocumentFragment GetResultFragment()
        {
            int number;
            // A count saved before the last layout pass is used for the next evaluation only,
            // like PageField, which uses its saved value once.
            if (this.cachedPagesNumber.HasValue)
            {
                number = this.cachedPagesNumber.Value;
                this.cachedPagesNumber = null;
            }
            else
            {
                number = this.GetPagesNumber();
            }

            string numberText = this.GetNumberResultWithFormatting(number);

            DocumentFragment fragment = this.CreateFragmentFromText(numberText);
            return fragment;
        }

        internal override void SaveState(Dictionary<string, object> state, bool savePaginationInformation)
        {
            if (savePaginationInformation)
            {
                // The count is stored only when pagination information is asked for. Otherwise the
                // dictionary is left untouched.
                int pagesNumber = this.GetPagesNumber();
                state[NumPagesField.CachedPagesNumberKey] = pagesNumber;
            }
        }

        internal override void RestoreState(Dictionary<string, object> state)
        {
            if (state.ContainsKey(NumPagesField.CachedPagesNumberKey))
            {
                this.cachedPagesNumber = (int)state[NumPagesField.CachedPagesNumberKey];
            }

            // The whole dictionary is cleared after reading, not just this field's key.
            state.Clear();
        }

        private int GetPagesNumber()
        {
            int numPages = 0;
            if (this.Document != null)
            {
                // The count comes from MainDocument when that is set, and otherwise from this
                // field's own document.
                RadDocument mainDocument = this.Document.MainDocument ?? this.Document;
                if (mainDocument != null)
                {
                    // The last child of the layout box is cast to SectionLayoutBox, and its page
                    // number is the count. If that box is on page 12, the result is 12. Without a
                    // document the result is 0.
                    SectionLayoutBox lastBox = (SectionLayoutBox)mainDocument.DocumentLayoutBox.ChildLayoutBoxes.Last;
                    numPages = lastBox.PageNumber;
                }
            }

            return numPages;
        }
    }
}
