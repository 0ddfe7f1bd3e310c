/*
 * Base class for inline markers that carry an annotation ID and render through a dedicated marker
 * layout box. Each subclass decides through SkipPositionBefore whether the caret skips the
 * position before or after the marker. The delete, backspace and delete-selection behaviors
 * default to keeping the annotation and can be overridden. Copying properties carries the ID over
 * with the inherited hyperlink data.
 */
using System;
using System.Diagnostics;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    [DebuggerDisplay("Type - {this.GetType()}, AnnotationID - {AnnotationID}")]
    public abstract class AnnotationMarkerBase : Inline
    {
        [XamlSerializable]
        public int AnnotationID { get; set; }

        /// <summary>
        /// Always the inverse of SkipPositionBefore, so exactly one of the two is true for any
        /// marker.
        /// </summary>
        public bool SkipPositionAfter
        {
            get
            {
                return !this.SkipPositionBefore;
            }
        }

        public virtual AnnotationMarkerDeleteBehavior DeleteBehavior
        {
            get
            {
                return AnnotationMarkerDeleteBehavior.PreserveAnnotation;
            }
        }

        public virtual AnnotationMarkerDeleteBehavior BackspaceBehavior
        {
            get
            {
                return AnnotationMarkerDeleteBehavior.PreserveAnnotation;
            }
        }

        public virtual AnnotationMarkerDeleteBehavior DeleteSelectedBehavior
        {
            get
            {
                return AnnotationMarkerDeleteBehavior.PreserveAnnotation;
            }
        }

        public abstract bool SkipPositionBefore { get; }

        public override bool IsCopyable
        {
            get
            {
                return true;
            }
        }

        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            return new AnnotationMarkerLayoutBox(this, documentCollection);
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);

            // The cast throws InvalidCastException unless the source is an annotation marker; the
            // base call first copies the hyperlink URL and target.
            AnnotationMarkerBase source = (AnnotationMarkerBase)fromElement;
            this.AnnotationID = source.AnnotationID;
        }
    }
}
