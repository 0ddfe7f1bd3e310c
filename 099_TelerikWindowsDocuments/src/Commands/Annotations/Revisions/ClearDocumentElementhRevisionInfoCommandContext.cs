/*
 * Context for clearing an element's revision info: the element is turned into its hierarchical
 * index before the first run, and the command stores the saved info in
 * DocumentElementRevisionInfo.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    class ClearDocumentElementhRevisionInfoCommandContext<T> : DocumentCommandContextBase
        where T : DocumentElement
    {
        private T DocumentElement { get; set; }

        public HierarchicalIndex IndexOfDocumentElement { get; set; }

        public DocumentElementRevisionInfo DocumentElementRevisionInfo { get; set; }

        public ClearDocumentElementhRevisionInfoCommandContext(RadDocument document, T documentElement)
            : base(document)
        {
            this.DocumentElement = documentElement;
        }

        /// <summary>
        /// Runs once before the first execution; the element is read here, so it must not be null
        /// even though the constructor does not check it.
        /// </summary>
        protected override void InitializeContextBeforeFirstExecute()
        {
            T documentElement = this.DocumentElement;
            this.IndexOfDocumentElement = HierarchicalIndex.GetHierarchicalIndexByBox(documentElement.FirstLayoutBox, 0);
            this.DocumentElement = null;
        }
    }
}
