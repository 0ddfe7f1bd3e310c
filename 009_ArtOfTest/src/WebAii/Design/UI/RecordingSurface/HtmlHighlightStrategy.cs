// Declared nowhere in the first commit; written from the web recording manager, which makes it with itself and hands it,
// with the element's frame as context, to the highlighting of the element under the mouse (003's HighlightStrategy).
using System;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// The highlight strategy of HTML elements: an element is known by the hash code the translators' match cache keys it
    /// by, and its rectangle is taken relative to the browser's content area, where the overlay draws it.
    /// </summary>
    internal class HtmlHighlightStrategy : HighlightStrategy
    {
        public HtmlHighlightStrategy(IRecordingManager mgr)
        {
            RecordingManager = mgr;
        }

        public IRecordingManager RecordingManager { get; private set; }

        public override int GetElementHashCode(ITargetElement element, Object context)
        {
            return element.GetUniqueHashCode();
        }

        public override Rectangle GetClientRectangle(ITargetElement element)
        {
            return ((Element)element).GetRectangleRelativeToContentArea();
        }
    }
}
