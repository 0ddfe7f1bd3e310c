using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// What a page shows over its body while headers and footers are edited (the page presenter places it between
    /// the page's top and bottom margins): the body faded, a dashed line along the header's and the footer's edge,
    /// the header's and footer's labels (which header or footer, and of which section) at their ends, and "same as
    /// previous" at the right of a header or footer linked to the previous section's. It takes no mouse input.
    /// </summary>
    public class HeaderFooterEditModeOverlay : Grid
    {
        private const string SameAsPreviousKey = "Documents_HeadersFooters_SameAsPrevious";

        private static readonly Brush LabelBrush = CreateFrozenBrush(Color.FromRgb(0x2B, 0x57, 0x9A));

        private readonly TextBlock headerLabel = CreateLabel(HorizontalAlignment.Left, VerticalAlignment.Top);
        private readonly TextBlock footerLabel = CreateLabel(HorizontalAlignment.Left, VerticalAlignment.Bottom);
        private readonly TextBlock headerLinkLabel = CreateLabel(HorizontalAlignment.Right, VerticalAlignment.Top);
        private readonly TextBlock footerLinkLabel = CreateLabel(HorizontalAlignment.Right, VerticalAlignment.Bottom);

        public HeaderFooterEditModeOverlay()
        {
            this.IsHitTestVisible = false;
            this.Background = CreateFrozenBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF));

            this.Children.Add(CreateEdge(VerticalAlignment.Top));
            this.Children.Add(CreateEdge(VerticalAlignment.Bottom));
            this.Children.Add(this.headerLabel);
            this.Children.Add(this.footerLabel);
            this.Children.Add(this.headerLinkLabel);
            this.Children.Add(this.footerLinkLabel);

            string sameAsPrevious = LocalizationManager.GetString(SameAsPreviousKey);
            if (string.IsNullOrEmpty(sameAsPrevious) || sameAsPrevious == SameAsPreviousKey)
            {
                sameAsPrevious = "Same as Previous";
            }

            this.headerLinkLabel.Text = sameAsPrevious;
            this.footerLinkLabel.Text = sameAsPrevious;
            this.IsHeaderLinkedToPrevious = false;
            this.IsFooterLinkedToPrevious = false;
        }

        public string HeaderText
        {
            get
            {
                return this.headerLabel.Text;
            }

            set
            {
                this.headerLabel.Text = value;
            }
        }

        public string FooterText
        {
            get
            {
                return this.footerLabel.Text;
            }

            set
            {
                this.footerLabel.Text = value;
            }
        }

        public bool IsHeaderLinkedToPrevious
        {
            get
            {
                return this.headerLinkLabel.Visibility == Visibility.Visible;
            }

            set
            {
                this.headerLinkLabel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool IsFooterLinkedToPrevious
        {
            get
            {
                return this.footerLinkLabel.Visibility == Visibility.Visible;
            }

            set
            {
                this.footerLinkLabel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private static TextBlock CreateLabel(HorizontalAlignment horizontal, VerticalAlignment vertical)
        {
            TextBlock label = new TextBlock();
            label.HorizontalAlignment = horizontal;
            label.VerticalAlignment = vertical;
            label.FontSize = 11;
            label.Foreground = Brushes.White;
            label.Background = LabelBrush;
            label.Padding = new Thickness(4, 1, 4, 1);
            return label;
        }

        private static Border CreateEdge(VerticalAlignment vertical)
        {
            Border edge = new Border();
            edge.VerticalAlignment = vertical;
            edge.Height = 1;
            edge.BorderThickness = new Thickness(0, 1, 0, 0);
            edge.BorderBrush = new VisualBrush
            {
                TileMode = TileMode.Tile,
                Viewport = new Rect(0, 0, 6, 1),
                ViewportUnits = BrushMappingMode.Absolute,
                Visual = new Border { Width = 3, Height = 1, Background = LabelBrush }
            };
            return edge;
        }

        private static Brush CreateFrozenBrush(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
