using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class to access the Telerik RadUniformGrid panel, which lays its children out in cells of
    /// equal size (the calendar's days, the scheduler's day headers, the color palette's colors).
    /// </summary>
    public class RadUniformGrid : Panel
    {
        public RadUniformGrid()
        {
        }
    }
}
