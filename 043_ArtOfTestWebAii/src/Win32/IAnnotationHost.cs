using System.Drawing;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii
{
    /// <summary>
    /// A host (desktop window, popup, XAML application) whose actions the annotator marks on screen.
    /// </summary>
    public interface IAnnotationHost
    {
        /// <summary>
        /// The annotator that marks this host's actions.
        /// </summary>
        Annotator Annotator { get; }

        Manager Manager { get; }

        /// <summary>
        /// The host's top window.
        /// </summary>
        Window Window { get; }

        /// <summary>
        /// The window that holds the host's content; annotation areas are relative to it.
        /// </summary>
        Window ContentWindow { get; }

        bool ShouldDisplayAnnotation { get; }

        /// <summary>
        /// Converts an area given in screen coordinates to the coordinates the host draws in.
        /// </summary>
        Rectangle FixAnnotationArea(Rectangle area);
    }
}
