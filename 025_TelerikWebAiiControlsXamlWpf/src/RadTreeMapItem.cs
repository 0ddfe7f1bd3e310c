using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for RadTreeMapItem
    /// </summary>
    public class RadTreeMapItem: Control
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public RadTreeMapItem()
        {
            
        }

        /// <summary>
        /// BackGround color for the item
        /// </summary>
        public Color Color
        {
            // Snapshot taken in AssignReference; null when the background was not a solid brush.
            get { return color; }
        }
        
        private Color color;
        /// <summary>
        /// Background color of RadTreemapItem
        /// </summary>
        public string BackgroundColorValue
        {
            // Formats the captured colour, not the control's current background.
            get { return Helper.GetColorRGBPatternValue(color); }
        }

        /// <summary>
        /// BorderBrush color for the item
        /// </summary>
        public Color BoorderBrushColor
        {
            // Snapshot taken in AssignReference; null when the border brush was not solid.
            get { return this.borderBrushColor; }
        }

        /// <summary>
        /// Gets the item text
        /// </summary>

        public string text;

        /// <summary>
        /// Gets the Borderbrush color
        /// </summary>
        public Color borderBrushColor;

        private double width;
        /// <summary>
        /// Gets the width.
        /// </summary>
        public double Width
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

        private double count;

        private static AutomationProperty isSelected = new AutomationProperty("IsSelected", typeof(bool));
        /// <summary>
        /// Gets the IsSelected state of the item
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // Read live from the control on every access, unlike the snapshot fields.
                return (bool)GetProperty(isSelected);
            }
        }

        /// <summary>
        /// Gets the gradient stops for the custom color of the items.
        /// Only use this if you have theme applied that has such custom color.
        /// </summary>
        public List<GradientStop> SelectedItemColorGradientStops
        {
            get
            {
                // Requires an element named "SelectedVisual" whose background is a
                // LinearGradientBrush; otherwise the lookup or cast fails.
                return (((LinearGradientBrush)(Find.ByName<Border>("SelectedVisual").Background))).GradientStops;
            }
        }

        /// <summary>
        /// Gets the item xaml tag
        /// </summary>
        public override string XamlTag
        {
            get { return "radtreemapitem"; }
        }

        /// <summary>
        /// Assigns reference to RadTreemapItem Automation
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The size is taken from the first Grid inside the item rather than from the item
            // itself.
            Grid grid = Find.ByType<Grid>();

            // A non-solid background is stored as null instead of throwing.
            this.color = (base.Background as SolidColorBrush) == null ? null : (base.Background as SolidColorBrush).Color;

            this.borderBrushColor = (base.BorderBrush as SolidColorBrush) == null ? null : (base.BorderBrush as SolidColorBrush).Color;

            // A template without a Grid leaves grid null and throws here.
            this.width = grid.ActualWidth;
            this.height = grid.ActualHeight;
        }
    }
}
