using System.Drawing;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Highlight Information.
    /// </summary>
    internal class HighlightInfo
    {
        public Element Element;
        /// <summary>
        /// Element rectangle.
        /// </summary>
        public System.Drawing.Rectangle Rectangle;
        /// <summary>
        /// The translator match for this element
        /// </summary>
        public TranslatorMatch Match;
        /// <summary>
        /// hot spot where to open the more menu.
        /// </summary>
        public System.Drawing.Rectangle LogoHotSpot;

        public string DomVersion;

        /// <summary>
        /// Element, bounds and translator match for one highlight, plus the DOM version passed by
        /// the caller.
        /// </summary>
        public HighlightInfo(Element e, System.Drawing.Rectangle r, TranslatorMatch m, string domVersion)
        {
            this.Element = e;
            this.Rectangle = r;
            this.Match = m;
            // Starts as Rectangle.Empty, all zero, until someone sets it.
            this.LogoHotSpot = System.Drawing.Rectangle.Empty;
            this.DomVersion = domVersion;
        }
    }
}
