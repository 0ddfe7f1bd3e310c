/*
 * Exposes a fixed range of pages as a WPF DocumentPaginator, so the WPF printing system can
 * request pages whose visuals come from a callback. The constructor computes the count and first
 * page from the range. GetPage maps each requested page onto the callback with a full-page
 * rectangle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// (Internal only)
    /// It is not supported the <see cref="RadPaginator"/> type.
    /// </summary>
    internal class RadPaginator : DocumentPaginator
    {
        private PaginatorSource source;
        private Size pageSize;
        private int pageCount;

        private Func<int, Visual> pageCallback;
        private int minPage;

        public RadPaginator(Size pageSize, Func<int, Visual> pageCallback, PageRange pageRange)
        {
            this.source = new PaginatorSource(this);
            this.pageSize = pageSize;
            this.pageCallback = pageCallback;

            this.minPage = pageRange.PageFrom;
            // Inclusive range, so PageFrom 3 and PageTo 5 give three pages.
            this.pageCount = (pageRange.PageTo - pageRange.PageFrom) + 1;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // WPF passes zero-based page numbers. With PageFrom 3, page 0 calls the callback with
            // 2. The bleed box and the content box both cover the whole page.
            return new DocumentPage(pageCallback(pageNumber + this.minPage - 1), this.pageSize, new Rect(new Point(), this.pageSize), new Rect(new Point(), this.pageSize));
        }

        public override bool IsPageCountValid
        {
            get
            {
                // The count is fixed at construction, so it is always reported as final.
                return true;
            }
        }

        public override int PageCount
        {
            get
            {
                return this.pageCount;
            }
        }

        public override Size PageSize
        {
            get
            {
                return this.pageSize;
            }

            set
            {
                // The page size is fixed by the constructor and cannot be changed.
                throw new NotSupportedException();
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get
            {
                return this.source;
            }
        }

        class PaginatorSource : IDocumentPaginatorSource
        {
            public DocumentPaginator DocumentPaginator { get; set; }

            public PaginatorSource(DocumentPaginator source)
            {
                this.DocumentPaginator = source;
            }
        }
    }
}
