/*
 * Keeps the document's page cache in use for the on-screen pages. Each loaded page holds the
 * IDisposable returned by the cache manager's BeginUsingPage. Releasing a page disposes that
 * handle and clears the UI helper's resources for that page. UpdateCachedPages first drops loaded
 * pages outside the visible range widened by the offset, then begins using visible pages that are
 * not yet loaded. ReleaseCache disposes every handle and clears all cached UI resources.
 */
namespace SynoNia.Xaml.Controls.PdfViewer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SynoNia.Xaml.Controls.PdfViewer.Utilities;
    using Telerik.Windows.Documents.Fixed.Model;

    internal class VisiblePagesCacheManager
    {
        private readonly RadFixedDocument document;
        private readonly UIElementsHelper uiElementsHelper;
        private readonly int visiblePagesOffset;
        /// <summary>
        /// One handle per loaded page; the key set is the current content of the cache.
        /// </summary>
        private readonly Dictionary<RadFixedPage, IDisposable> loadedPagesToCacheReleaseObjects;

        public VisiblePagesCacheManager(
            RadFixedDocument document,
            UIElementsHelper uiElementsHelper,
            int visiblePagesCacheOffset)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            this.document = document;
            this.uiElementsHelper = uiElementsHelper;
            this.visiblePagesOffset = visiblePagesCacheOffset;
            this.loadedPagesToCacheReleaseObjects = new Dictionary<RadFixedPage, IDisposable>();
        }

        public void UpdateCachedPages(IEnumerable<RadFixedPage> visiblePages)
        {
            // Removal runs before loading. Neighbouring pages within the offset are kept if they
            // are already loaded, but only the visible pages themselves are ever added.
            this.RemoveNonVisiblePagesFromCache(visiblePages);
            this.LoadPagesToCache(visiblePages);
        }

        internal void RemoveNonVisiblePagesFromCache(IEnumerable<RadFixedPage> visiblePages)  
        {
            HashSet<RadFixedPage> visiblePagesWithCacheOffset =
                new HashSet<RadFixedPage>(this.GetVisiblePagesWithExtensionOffset(visiblePages));

            // ToArray snapshots the keys because ClearPageCache removes entries while the loop
            // runs.
            foreach (RadFixedPage loadedPage in this.loadedPagesToCacheReleaseObjects.Keys.ToArray())
            {
                if (!visiblePagesWithCacheOffset.Contains(loadedPage))
                {
                    this.ClearPageCache(loadedPage);
                }
            }
        }

        internal void LoadPagesToCache(IEnumerable<RadFixedPage> visiblePages)
        {
            foreach (RadFixedPage visiblePageToLoad in visiblePages)
            {
                if (!this.loadedPagesToCacheReleaseObjects.ContainsKey(visiblePageToLoad))
                {
                    IDisposable page = this.document.CacheManager.BeginUsingPage(visiblePageToLoad);
                    this.loadedPagesToCacheReleaseObjects.Add(visiblePageToLoad, page);
                }
            }
        }

        public void ReleaseCache()
        {
            foreach (IDisposable releaseObject in this.loadedPagesToCacheReleaseObjects.Values)
            {
                releaseObject.Dispose();
            }

            this.loadedPagesToCacheReleaseObjects.Clear();
            this.uiElementsHelper.ClearResourceCache();
        }

        private void ClearPageCache(RadFixedPage loadedPage)
        {
            this.uiElementsHelper.ClearResourceCache(loadedPage);
            this.loadedPagesToCacheReleaseObjects[loadedPage].Dispose();
            this.loadedPagesToCacheReleaseObjects.Remove(loadedPage);
        }

        /// <summary>
        /// Yields the visible pages first, then pages stepping outward from the lowest and highest
        /// visible page numbers. Page numbers are 1-based, so the Pages index is the number minus
        /// one.
        /// </summary>
        private IEnumerable<RadFixedPage> GetVisiblePagesWithExtensionOffset(IEnumerable<RadFixedPage> visiblePages)
        {
            // Empty input yields nothing, so every loaded page is then released.
            if (!visiblePages.Any())
            {
                yield break;
            }

            int minimalPageNumber = int.MaxValue;
            int maximalPageNumber = int.MinValue;
            foreach (RadFixedPage visiblePage in visiblePages)
            {
                minimalPageNumber = Math.Min(visiblePage.PageNumber, minimalPageNumber);
                maximalPageNumber = Math.Max(visiblePage.PageNumber, maximalPageNumber);
                yield return visiblePage;
            }

            int minOffset = Math.Min(minimalPageNumber - 1, this.visiblePagesOffset);
            int maxOffset = Math.Min(this.document.Pages.Count - maximalPageNumber, this.visiblePagesOffset);
            // The larger side limit sets the loop count, and each side is still bounds-checked on
            // its own. Example: 10 pages, offset 2, visible pages 2 and 3 give minOffset 1,
            // maxOffset 2 and actualOffset 2. The result is page 1, then pages 4 and 5; page 0 is
            // skipped.
            int actualOffset = Math.Max(minOffset, maxOffset);

            for (int offset = 1; offset <= actualOffset; offset++)
            {
                int smallPageNumber = minimalPageNumber - offset;
                int bigPageNumber = maximalPageNumber + offset;

                if (smallPageNumber > 0)
                {
                    yield return this.document.Pages[smallPageNumber - 1];
                }

                if (bigPageNumber <= this.document.Pages.Count )
                {
                    yield return this.document.Pages[bigPageNumber - 1];
                }
            }
        }
    }
}
