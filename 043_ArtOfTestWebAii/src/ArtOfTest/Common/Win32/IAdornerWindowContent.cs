// IAdornerWindowContent is declared in no file of the first commit: written from its implementer, 043's AnnotatorUI
// (the members it implements), which AdornerWindow hosts.
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// The content of an adorner window (a transparent window drawn over another window).
    /// </summary>
    public interface IAdornerWindowContent
    {
        /// <summary>
        /// The handle that drags the window, or null when the content offers none.
        /// </summary>
        Thumb Thumb { get; }

        /// <summary>
        /// The transform applied to the content.
        /// </summary>
        Transform Transform { get; set; }
    }
}
