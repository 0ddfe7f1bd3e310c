/*
 * Shows the number of the page that holds the field. It uses the same one-shot cache as
 * NumPagesField, stored under CachedPageKey: SaveState computes the number, RestoreState keeps it,
 * and the next GetResultFragment uses it and then clears it. GetPageNumber takes the page from the
 * section layout box found for the field.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    public class PageField : CodeBasedField
    {
        public static readonly string FieldType = "PAGE";

        /// <summary>
        /// This key is public, unlike the private key in NumPagesField.
        /// </summary>
        public static readonly string CachedPageKey = "CachedPage";

        private int? cachedPageNumber;

        public override string FieldTypeName
        {
            get
            {
                return PageField.FieldType;
            }
        }

        public PageField()
            : base()
        {
        }

        protected override DocumentFragment GetResultFragment()
        {
            int number;
            if (this.cachedPageNumber.HasValue)
            {
                number = this.cachedPageNumber.Value;
                // Clearing the cache makes any later evaluation read the current layout.
                this.cachedPageNumber = null;
            }
            else
            {
                number = this.GetPageNumber();
            }         

            string numberText = this.GetNumberResultWithFormatting(number);

            DocumentFragment fragment = this.CreateFragmentFromText(numberText);
            return fragment;
        }

        private int GetPageNumber()
        {
            int pageNumber = 0;
            if (this.Document != null)
            {
                SectionLayoutBox sectionBox;
                // When the evaluation context gives a layout box in the main document, that box's
                // section is used. Otherwise a position is moved to this field's start in its own
                // document.
                if (this.EvaluationContext.AssociatedLayoutBoxInMainDocument != null)
                {
                    sectionBox = this.EvaluationContext.AssociatedLayoutBoxInMainDocument.GetCurrentSectionBox();
                }
                else
                {
                    DocumentPosition position = new DocumentPosition(this.Document);
                    position.MoveToStartOfDocumentElement(this.FieldStart);
                    sectionBox = position.GetCurrentSectionBox();
                }

                // Without a document the result is 0.
                pageNumber = sectionBox.PageNumber;
            }

            return pageNumber;
        }

        public override Field CreateInstance()
        {
            return new PageField();
        }

        internal override void SaveState(Dictionary<string, object> state, bool savePaginationInformation)
        {
            if (savePaginationInformation)
            {
                int pageNumber = this.GetPageNumber();
                state[PageField.CachedPageKey] = pageNumber;
            }
        }

        internal override void RestoreState(Dictionary<string, object> state)
        {
            if (state.ContainsKey(PageField.CachedPageKey))
            {
                this.cachedPageNumber = (int)state[PageField.CachedPageKey];
            }

            // The whole dictionary is cleared after the key is read.
            state.Clear();
        }
    }
}
