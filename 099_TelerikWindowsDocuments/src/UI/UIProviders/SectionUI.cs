using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    /// <summary>
    /// The sheet a section is shown on (the pages layer's element of a section box): white, with a border whose top
    /// and bottom edges can be left out (a slice continuing the section from the previous page has no top edge,
    /// a section a continuous one follows has no bottom edge).
    /// </summary>
    public abstract class SectionUIBase : Border
    {
        private bool isTopBorderVisible = true;
        private bool isBottomBorderVisible = true;

        protected SectionUIBase()
        {
            this.Background = Brushes.White;
            this.IsHitTestVisible = false;
            this.SnapsToDevicePixels = true;
        }

        public bool IsTopBorderVisible
        {
            get
            {
                return this.isTopBorderVisible;
            }

            set
            {
                this.isTopBorderVisible = value;
                this.UpdateBorderThickness();
            }
        }

        public bool IsBottomBorderVisible
        {
            get
            {
                return this.isBottomBorderVisible;
            }

            set
            {
                this.isBottomBorderVisible = value;
                this.UpdateBorderThickness();
            }
        }

        /// <summary>
        /// The width of the border's edges (none for a web layout area).
        /// </summary>
        protected virtual double EdgeThickness
        {
            get
            {
                return 0;
            }
        }

        protected void UpdateBorderThickness()
        {
            double edge = this.EdgeThickness;
            this.BorderThickness = new Thickness(edge, this.isTopBorderVisible ? edge : 0, edge, this.isBottomBorderVisible ? edge : 0);
        }
    }

    /// <summary>
    /// A page of the paged layout: a white sheet with a thin grey edge and a soft shadow.
    /// </summary>
    public class Page : SectionUIBase
    {
        private static readonly Brush EdgeBrush = CreateFrozenBrush(Color.FromRgb(0xC6, 0xC6, 0xC6));

        public Page()
        {
            this.BorderBrush = EdgeBrush;
            this.Effect = new DropShadowEffect { BlurRadius = 6, ShadowDepth = 1, Opacity = 0.25, Color = Colors.Black };
            this.UpdateBorderThickness();
        }

        protected override double EdgeThickness
        {
            get
            {
                return 1;
            }
        }

        private static Brush CreateFrozenBrush(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }

    /// <summary>
    /// The area of the web (flow) layout: white, without edges, as large as the presenter.
    /// </summary>
    public class WebLayoutUI : SectionUIBase
    {
        public WebLayoutUI()
        {
            this.UpdateBorderThickness();
        }
    }
}
