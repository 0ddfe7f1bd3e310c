/*
 * Base class for inline document elements that adds hyperlink lookups and copy entry points. An
 * inline's own URL and target take precedence. Otherwise hyperlink data comes from the enclosing
 * field, found through the root document, so an inline with no root document reports no hyperlink.
 * Copying splits into properties (URL and target, extended by subclasses) and content, which
 * subclasses implement behind the guarded CopyContentFrom.
 */
using System;
using System.ComponentModel;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    public abstract class Inline : DocumentElement
    {
        /// <summary>
        /// Null means no target was set; the TargetInternal getter reports Blank in that case.
        /// </summary>
        private HyperlinkTargets? targetInternal;

        public Inline()
        {
        }

        internal HyperlinkTargets TargetInternal
        {
            get
            {
                if (this.targetInternal != null)
                {
                    return this.targetInternal.Value;
                }

                return HyperlinkTargets.Blank;
            }
            set
            {
                this.targetInternal = value;
            }
        }

        private string urlInternal;

        internal string URLInternal
        {
            get
            {
                return this.urlInternal;
            }
            set
            {
                this.urlInternal = value;
            }
        }

        public FieldRangeStartBase FieldStart
        {
            get
            {
                RadDocument document = this.GetRootDocument();

                if (document == null)
                {
                    return null;
                }

                return document.GetFieldStart(this);
            }

            // Assignments are accepted and ignored; the value is always looked up from the root
            // document.
            [Browsable(false)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
            }
        }

        public virtual bool IsCopyable
        {
            get
            {
                return true;
            }
        }

        internal bool IsInHyperlink
        {
            get
            {
                // An inline's own non-empty URL counts as a hyperlink without consulting the
                // document.
                if (this.IsHyperlinkInternal)
                {
                    return true;
                }

                RadDocument document = this.GetRootDocument();

                if (document == null)
                {
                    return false;
                }

                return document.IsInHyperlink(this);
            }
        }

        internal HyperlinkTargets HyperlinkTarget
        {
            get
            {
                if (this.IsHyperlinkInternal)
                {
                    return this.TargetInternal;
                }

                // If the surrounding field is not a HyperlinkRangeStart, the target stays Blank
                // even though the inline is in a hyperlink.
                if (this.IsInHyperlink)
                {
                    HyperlinkRangeStart hyperlink = this.FieldStart as HyperlinkRangeStart;

                    if (hyperlink != null)
                    {
                        return hyperlink.HyperlinkInfo.Target;
                    }
                }

                return HyperlinkTargets.Blank;
            }
        }

        internal string HyperlinkURL
        {
            get
            {
                if (this.IsHyperlinkInternal)
                {
                    // Never returns null: a missing URL becomes the empty string on every path.
                    return this.URLInternal ?? string.Empty;
                }

                if (this.IsInHyperlink)
                {
                    HyperlinkRangeStart hyperlink = this.FieldStart as HyperlinkRangeStart;

                    if (hyperlink != null)
                    {
                        return hyperlink.HyperlinkInfo.NavigateUri ?? string.Empty;
                    }
                }

                return string.Empty;
            }
        }

        internal bool IsHyperlinkInternal
        {
            get
            {
                return !string.IsNullOrEmpty(this.URLInternal);
            }
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            // Reading TargetInternal turns an unset source target into an explicit Blank on the
            // copy, which reads back the same.
            Inline from = (Inline)fromElement;
            this.URLInternal = from.URLInternal;
            this.TargetInternal = from.TargetInternal;
        }

        protected abstract void CopyContentFromOverride(DocumentElement fromElement);

        /// <summary>
        /// The default ignores both positions and returns a copy of the whole element.
        /// </summary>
        public virtual Inline CopyFromPositionToEndOfInline(DocumentPosition startPosition, DocumentPosition endPosition)
        {
            return (Inline)this.CreateElementCopy();
        }

        public virtual Inline CopyFromStartOfInlineToEndPosition(DocumentPosition endPosition)
        {
            // Null by default means nothing is copied up to the end position.
            return null;
        }

        public void CopyContentFrom(DocumentElement fromElement)
        {
            // Null input throws NullReferenceException, and copying an element onto itself throws
            // InvalidOperationException, both before the subclass override runs.
            if (fromElement == null)
            {
                throw new NullReferenceException("FromElement must not be null.");
            }

            if (object.ReferenceEquals(fromElement, this))
            {
                throw new InvalidOperationException("Cannot copy content to element itself.");
            }

            this.CopyContentFromOverride(fromElement);
        }
    }
}
