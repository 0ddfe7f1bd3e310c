using System.Windows;

namespace Telerik.Windows.Controls.TransitionEffects
{
    /// <summary>
    /// A transition that slides the old content out and the new one in, zooming them; the direction follows the
    /// flow direction.
    /// </summary>
    public class SlideAndZoomTransition
    {
        public FlowDirection SlideDirection { get; set; }
    }
}
