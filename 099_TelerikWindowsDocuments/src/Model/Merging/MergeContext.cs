/*
 * Holds the state shared by one merge into a target document: the target itself, the options, and
 * lookup tables that the merging steps fill and read. RenamedStyles maps source style names to the
 * names they were given in the target. ReinitializedDocumentLists maps source list IDs to the IDs
 * of their copies; ListMerger fills it and MergeFragment reads it. The default source style names
 * let unstyled paragraphs and tables pick up a renamed default style.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model.Merging
{
    internal class MergeContext
    {
        private readonly RadDocument document;
        private readonly Dictionary<string, string> renamedStyles;
        private readonly Dictionary<int, List<string>> oldListsToStyles;
        private readonly Dictionary<int, int> reinitializedDocumentLists;

        public MergeContext(RadDocument document)
        {
            // A null document is rejected here, so Document is non-null on every instance.
            Guard.ThrowExceptionIfNull(document, "document");

            this.document = document;

            this.renamedStyles = new Dictionary<string, string>();
            this.oldListsToStyles = new Dictionary<int, List<string>>();
            this.reinitializedDocumentLists = new Dictionary<int, int>();
        }

        public MergeContext(RadDocument document, MergeDocumentOptionsBase mergeOptions)
            : this(document)
        {
            this.MergeOptions = mergeOptions;
        }

        public RadDocument Document
        {
            get
            {
                return this.document;
            }
        }

        public string DefaultSourceParagraphStyleName { get; set; }

        public string DefaultSourceTableStyleName { get; set; }

        public string DefaultSourceDocumentStyleName { get; set; }

        public Dictionary<string, string> RenamedStyles
        {
            get
            {
                return this.renamedStyles;
            }
        }

        public Dictionary<int, List<string>> OldDocumentListsToStyles
        {
            get
            {
                return this.oldListsToStyles;
            }
        }

        public Dictionary<int, int> ReinitializedDocumentLists
        {
            get
            {
                return this.reinitializedDocumentLists;
            }
        }

        public MergeDocumentOptionsBase MergeOptions { get; set; }

        /// <summary>
        /// This is a direct cast: options of another type throw InvalidCastException, and null
        /// options come back as null.
        /// </summary>
        public T CastMergeOptions<T>() where T : MergeDocumentOptionsBase
        {
            return (T)this.MergeOptions;
        }
    }
}
