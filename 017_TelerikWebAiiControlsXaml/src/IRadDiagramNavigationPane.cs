using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadDiagramNavigationPane.
    /// </summary>
    public interface IRadDiagramNavigationPane : ArtOfTest.WebAii.Controls.Xaml.IControl
    {
        /// <summary>
        /// Gets a value indicating whether the DiagramNavigationPane is expanded.
        /// </summary>
        bool IsExpanded { get; }
    }
}
