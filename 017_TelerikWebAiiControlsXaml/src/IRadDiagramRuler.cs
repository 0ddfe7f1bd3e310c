using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadDiagramRuler.
    /// </summary>
    public interface IRadDiagramRuler : ArtOfTest.WebAii.Controls.Xaml.IControl
    {
        /// <summary>
        /// Gets the docking position of the DiagramRuler.
        /// </summary>
        Dock Placement { get; }

        /// <summary>
        /// Gets a string indication the measure unit of the RadDiagramRuler.
        /// </summary>
        string MeasurementUnit { get; }
    }
}
