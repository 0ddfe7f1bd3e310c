using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for RadTreeMapPanel
    /// </summary>
    public class RadTreeMapPanel : Control
    {
        private double width;
        /// <summary>
        /// Gets the width.
        /// </summary>
        public double Widht
        {
            get { return width; }
        }

        private double height;
        /// <summary>
        /// Gets the height.
        /// </summary>
        public double Height
        {
            get { return height; }
        }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public RadTreeMapPanel()
        {
            
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "radtreemappanel"; }
        }

        /// <summary>
        /// Assigns reference to RadTreemapPanel Automation
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The size is read from the first Grid inside the panel, captured once.
            Grid grid = Find.ByType<Grid>();

            // Throws if the panel template has no Grid.
            this.width = grid.ActualWidth;
            this.height = grid.ActualHeight;
        }
    }
}
