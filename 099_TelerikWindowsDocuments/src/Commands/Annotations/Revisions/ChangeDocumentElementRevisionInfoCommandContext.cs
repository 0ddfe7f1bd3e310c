/*
 * Context for changing the revision info of an element of type T. The constructor rejects a null
 * element and stores the new info. Before the first execution, the element reference is replaced
 * by the hierarchical index of its first layout box. OldRowRevisionInfo is publicly settable for
 * the command to fill.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    class ChangeDocumentElementRevisionInfoCommandContext<T> : DocumentCommandContextBase
        where T : DocumentElement
    {
        private T DocumentElement { get; set; }

        public HierarchicalIndex IndexOfDocumentElement { get; private set; }

        public DocumentElementRevisionInfo NewRowRevisionInfo { get; private set; }

        public DocumentElementRevisionInfo OldRowRevisionInfo { get; set; }

        public ChangeDocumentElementRevisionInfoCommandContext(RadDocument document, T documentElement, DocumentElementRevisionInfo documentElementRevisionInfo)
            : base(document)
        {
            // Guard throws for a null element, so InitializeContextBeforeFirstExecute can read
            // FirstLayoutBox later.
            Utils.Guard.ThrowExceptionIfNull(documentElement, "documentElement");

            this.DocumentElement = documentElement;
            this.NewRowRevisionInfo = documentElementRevisionInfo;
        }

        /// <summary>
        /// Runs once before the first execution and keeps only the index, so later runs locate the
        /// element by index rather than by the object.
        /// </summary>
        protected override void InitializeContextBeforeFirstExecute()
        {
            T documentElement = this.DocumentElement;
            this.IndexOfDocumentElement = HierarchicalIndex.GetHierarchicalIndexByBox(documentElement.FirstLayoutBox, 0);
            this.DocumentElement = null;
        }
    }
}
