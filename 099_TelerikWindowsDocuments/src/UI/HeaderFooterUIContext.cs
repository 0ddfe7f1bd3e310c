using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// What the rich-text box's header and footer editors share while headers and footers are edited: which
    /// header or footer editor made the last change (so it does not rebuild the document it is typing in), which
    /// page started the edit mode with a double click (and in a header or a footer), where the last click and right
    /// click fell (inside a header or footer, and which), whether a header has the focus and whether the next one
    /// shown should take it. It passes an edited header's or footer's content to the box (HeaderUpdateNeeded,
    /// FooterUpdateNeeded) and tells the editors to take the box's editing properties again.
    /// </summary>
    public class HeaderFooterUIContext
    {
        public event EventHandler<HeaderUpdateNeededEventArgs> HeaderUpdateNeeded;

        public event EventHandler<FooterUpdateNeededEventArgs> FooterUpdateNeeded;

        /// <summary>
        /// The header and footer editors should copy the box's editing properties again.
        /// </summary>
        public event EventHandler HeaderFooterEditorPropertiesSynchronizationNeeded;

        /// <summary>
        /// The header or footer editor whose edit was written back last; null when edit mode is left.
        /// </summary>
        public HeaderFooterPresenterBase LastChangeSource { get; set; }

        /// <summary>
        /// The page whose double click started the edit mode, until its overlay was shown.
        /// </summary>
        public object LastDoubleClickSource { get; private set; }

        /// <summary>
        /// Whether that double click was in a header (rather than a footer).
        /// </summary>
        public bool IsDoubleClickInHeader { get; private set; }

        /// <summary>
        /// Whether the last click fell in a header or footer.
        /// </summary>
        public bool IsHeaderFooterLastClickSource { get; private set; }

        /// <summary>
        /// Whether the last right click fell in a header or footer, and whether in a header.
        /// </summary>
        public bool IsHeaderFooterLastRightClickSource { get; private set; }

        public bool IsHeaderLastRightClickSource { get; private set; }

        /// <summary>
        /// Whether a header editor has the focus (a footer taking it clears this).
        /// </summary>
        public bool IsHeaderFocused { get; set; }

        /// <summary>
        /// The next header (footer) editor shown takes the focus (the box's edit header and edit footer commands).
        /// </summary>
        public bool ForceHeaderFocus { get; set; }

        public bool ForceFooterFocus { get; set; }

        public void SetDoubleClickSource(object source, bool isHeader)
        {
            this.LastDoubleClickSource = source;
            this.IsDoubleClickInHeader = isHeader;
        }

        public void ResetDoubleClickSource()
        {
            this.LastDoubleClickSource = null;
            this.IsDoubleClickInHeader = false;
        }

        public void SetLastClickSource(bool isInHeaderOrFooter)
        {
            this.IsHeaderFooterLastClickSource = isInHeaderOrFooter;
        }

        public void SetLastRightClickSource(bool isInHeaderOrFooter, bool isInHeader)
        {
            this.IsHeaderFooterLastRightClickSource = isInHeaderOrFooter;
            this.IsHeaderLastRightClickSource = isInHeaderOrFooter && isInHeader;
        }

        public void UpdateHeader(Section section, HeaderFooterType headerType, Header header)
        {
            EventHandler<HeaderUpdateNeededEventArgs> handler = this.HeaderUpdateNeeded;
            if (handler != null)
            {
                handler(this, new HeaderUpdateNeededEventArgs(section, headerType, header));
            }
        }

        public void UpdateFooter(Section section, HeaderFooterType footerType, Footer footer)
        {
            EventHandler<FooterUpdateNeededEventArgs> handler = this.FooterUpdateNeeded;
            if (handler != null)
            {
                handler(this, new FooterUpdateNeededEventArgs(section, footerType, footer));
            }
        }

        public void OnHeaderFooterEditorPropertiesSynchronizationNeeded()
        {
            EventHandler handler = this.HeaderFooterEditorPropertiesSynchronizationNeeded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
