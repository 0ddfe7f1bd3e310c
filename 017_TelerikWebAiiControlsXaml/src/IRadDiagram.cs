using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadDiagram.
    /// </summary>
    public interface IRadDiagram : ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets the diagram shapes contained in the RadDiagram.
        /// </summary>
        IList<IRadDiagramShape> RadDiagramShapes { get; }

        /// <summary>
        /// Gets the connections in the RadDiagram.
        /// </summary>
        IList<IRadDiagramConnection> RadDiagramConnections { get; }

        /// <summary>
        /// Gets the name of the active tool in the RadDiagram.
        /// </summary>
        string ActiveTool { get; }

        /// <summary>
        /// Gets the x-coordinate of the diagram position.
        /// </summary>
        double PositionX { get; }

        /// <summary>
        /// Gets the y-coordinate of the diagram position.
        /// </summary>
        double PositionY { get; }

        /// <summary>
        /// Gets a value indicating the zoom factor of the diagram.
        /// <para/> Depending on the RadDiagram's ScaleMode, this is either 
        /// the ScaleX or the ScaleY property of the diagram.
        /// DiagramPresenter -> RenderTransform -> TransformGroup -> ScaleTransform -> ScaleX/ScaleY.
        /// </summary>
        double Zoom { get; }
    }
}
