using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The order the editor updates fields in (RadDocumentEditor.UpdateAllFields): first, in one chunk, the fields
    /// whose results do not depend on the pages, then, when the document is laid out in pages, those that do (PAGE,
    /// NUMPAGES, PAGEREF, TOC: they read the page numbers the first updates may have moved), in a chunk that needs
    /// pagination (each field updated with the layout following). Within a chunk the given order is kept.
    /// </summary>
    internal static class FieldsUpdateManager
    {
        public static IEnumerable<FieldUpdateChunk> GetUpdateGroupChunks(IList<FieldRangeStart> fieldStarts, DocumentLayoutMode layoutMode)
        {
            bool paged = layoutMode == DocumentLayoutMode.Paged;
            List<FieldRangeStart> independent = new List<FieldRangeStart>();
            List<FieldRangeStart> paginating = new List<FieldRangeStart>();
            foreach (FieldRangeStart fieldStart in fieldStarts)
            {
                if (paged && DependsOnPages(fieldStart.Field))
                {
                    paginating.Add(fieldStart);
                }
                else
                {
                    independent.Add(fieldStart);
                }
            }

            List<FieldUpdateChunk> chunks = new List<FieldUpdateChunk>();
            if (independent.Count > 0)
            {
                chunks.Add(new FieldUpdateChunk(false, new FieldUpdateGroup(independent)));
            }

            if (paginating.Count > 0)
            {
                chunks.Add(new FieldUpdateChunk(true, new FieldUpdateGroup(paginating)));
            }

            return chunks;
        }

        internal static bool DependsOnPages(Field field)
        {
            return field is PageField || field is NumPagesField || field is PageReferenceField || field is TableOfContentsField;
        }
    }

    /// <summary>
    /// Fields updated together.
    /// </summary>
    internal class FieldUpdateGroup
    {
        public FieldUpdateGroup(IEnumerable<FieldRangeStart> fieldStarts)
        {
            this.FieldStarts = fieldStarts.ToList();
        }

        public List<FieldRangeStart> FieldStarts { get; private set; }
    }

    /// <summary>
    /// Groups updated in one pass; one that needs pagination is updated field by field with the layout following.
    /// </summary>
    internal class FieldUpdateChunk
    {
        public FieldUpdateChunk(bool needsPagination, params FieldUpdateGroup[] groups)
        {
            this.NeedsPagination = needsPagination;
            this.Groups = groups.ToList();
        }

        public bool NeedsPagination { get; private set; }

        public List<FieldUpdateGroup> Groups { get; private set; }
    }
}
