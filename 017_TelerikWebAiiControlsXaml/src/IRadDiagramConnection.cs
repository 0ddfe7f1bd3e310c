using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadDiagramConnection.
    /// </summary>
    public interface IRadDiagramConnection : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {
        /// <summary>
        /// Gets whether the DiagramConnection is selected.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Gets the x-coordinate of the starting point of the diagram connection.
        /// </summary>
        double StartPointX { get; }

        /// <summary>
        /// Gets the y-coordinate of the starting point of the diagram connection.
        /// </summary>
        double StartPointY { get; }

        /// <summary>
        /// Gets the x-coordinate of the ending point of the diagram connection.
        /// </summary>
        double EndPointX { get; }

        /// <summary>
        /// Gets the y-coordinate of the ending point of the diagram connection.
        /// </summary>
        double EndPointY { get; }
    }
}
