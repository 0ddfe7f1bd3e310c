/*
 * Opening marker of an annotation range that holds the link to its end. Overridable flags control
 * whether positions inside the range are skipped and whether the range can be deleted or edited,
 * and all are permissive by default.
 */
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    public abstract class AnnotationRangeStart : AnnotationRangeMarkerBase
    {
        private AnnotationRangeEnd end;

        public AnnotationRangeEnd End
        {
            get
            {
                return this.end;
            }
            set
            {
                if(!object.ReferenceEquals(this.end, value))
                {
                    // Setting the end's Start runs AnnotationRangeEnd.PairWithStart, which links
                    // back and gives both markers the end's generated ID; assigning null clears
                    // only this side.
                    this.end = value;
                    if (this.end != null)
                    {
                        this.end.Start = this;
                    }
                }
            }
        }

        public override bool IsPaired
        {
            get
            {
                return this.End != null;
            }
        }

        public virtual bool SkipPositionsInRange
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsRangeDeletable
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsRangeEditable
        {
            get
            {
                return true;
            }
        }

        internal void SetAnnotationRangeEndSilentnly(AnnotationRangeEnd end)
        {
            this.end = end;
        }
    }
}
