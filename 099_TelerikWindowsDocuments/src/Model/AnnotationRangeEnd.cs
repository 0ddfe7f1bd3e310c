/*
 * Closing marker of an annotation range that holds the link to its start marker and decides the
 * shared ID of the pair. Each end takes an ID from AnnotationIdGenerator when it is constructed.
 * Pairing through the Start setter, the start's End setter or CreatePairedStart all ends in
 * PairWithStart, which links both sides and stamps that ID onto both markers.
 */
namespace Telerik.Windows.Documents.Model
{
    public abstract class AnnotationRangeEnd : AnnotationRangeMarkerBase
    {
        private readonly int generatedAnnotationId;

        private AnnotationRangeStart start;

        public AnnotationRangeEnd()
        {
            this.generatedAnnotationId = AnnotationIdGenerator.GetNext();
        }

        protected abstract AnnotationRangeStart CreateRangeStartInstance();

        public AnnotationRangeStart Start
        {
            get
            {
                return this.start;
            }
            set
            {
                // Re-pairing only on a new reference keeps the Start and End setters from calling
                // each other endlessly; the value must not be null, since PairWithStart
                // dereferences it.
                if (!object.ReferenceEquals(this.start, value))
                {
                    this.PairWithStart(value);
                }
            }
        }

        public override bool IsPaired
        {
            get
            {
                return this.Start != null;
            }
        }

        protected internal virtual bool CreatePairedStartOnCopy
        {
            get
            {
                return false;
            }
        }

        public virtual void UpdateAnnotationID()
        {
            if (this.Start != null)
            {
                int annotationID = this.generatedAnnotationId;
                this.AnnotationID = annotationID;
                this.Start.AnnotationID = annotationID;
            }
        }

        public virtual AnnotationRangeStart CreatePairedStart()
        {
            AnnotationRangeStart start = this.CreateRangeStartInstance();
            this.PairWithStart(start);
            return start;
        }

        public void PairWithStart(AnnotationRangeStart annotationRangeStart)
        {
            // Both links go through the silent setters so that neither side's public setter starts
            // another pairing.
            this.SetAnnotationRangeStartSilentnly(annotationRangeStart);
            annotationRangeStart.SetAnnotationRangeEndSilentnly(this);

            // UpdateAnnotationID then overwrites this copied ID unless a subclass overrides it: an
            // end with AnnotationID 3 and generated ID 7 leaves both markers at 7.
            annotationRangeStart.AnnotationID = this.AnnotationID;
            this.UpdateAnnotationID();

            this.PairWithStartOverride(annotationRangeStart);
        }

        protected virtual void PairWithStartOverride(AnnotationRangeStart annotationRangeStart)
        {

        }

        internal void SetAnnotationRangeStartSilentnly(AnnotationRangeStart start)
        {
            this.start = start;
        }
    }
}
