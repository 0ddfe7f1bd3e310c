using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.Windows.Controls.RadialMenu
{
    /// <summary>
    /// The visuals of a ring in the menu's panel: a background and an element for each segment.
    /// </summary>
    internal abstract class LayerBase
    {
        protected LayerBase()
        {
            this.Root = new Grid() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            this.Background = new Path() { IsHitTestVisible = false };
            this.Root.Children.Add(this.Background);
        }

        public RadRadialMenu Owner { get; set; }

        public RingModel Model { get; internal set; }

        protected Grid Root { get; private set; }

        protected Path Background { get; private set; }

        public void AttachToPanel(Panel panel)
        {
            if (panel != null && !panel.Children.Contains(this.Root))
            {
                panel.Children.Add(this.Root);
            }
        }

        public void DetachFromPanel(Panel panel)
        {
            if (panel != null)
            {
                panel.Children.Remove(this.Root);
            }
        }

        internal void SetVisible(bool isVisible)
        {
            this.Root.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        internal void ApplyBackgroundStyle(Style style)
        {
            if (style != null)
            {
                this.Background.Style = style;
            }
            else
            {
                this.Background.ClearValue(FrameworkElement.StyleProperty);
            }
        }

        /// <summary>
        /// Draws the ring again from the model's segments.
        /// </summary>
        internal virtual void Update()
        {
            double outer = this.Model.OuterRadius;
            double inner = this.Model.InnerRadius;
            this.Root.Width = this.Root.Height = outer * 2;
            this.Background.Data = new CombinedGeometry(
                GeometryCombineMode.Exclude,
                new EllipseGeometry(new Point(outer, outer), outer, outer),
                new EllipseGeometry(new Point(outer, outer), inner, inner));
        }

        /// <summary>
        /// The point in the middle of the segment, in the layer's coordinates.
        /// </summary>
        protected Point GetSegmentCenter(RadialSegment segment)
        {
            RadialLayoutSlot slot = segment.LayoutSlot;
            double outer = this.Model.OuterRadius;
            return VisualStatesItemPresenter.GetArcPoint(slot.StartAngle + (slot.SweepAngle / 2), new Point(outer, outer), (slot.InnerRadius + slot.OuterRadius) / 2);
        }

        protected static void PlaceCentered(FrameworkElement element, Point center)
        {
            element.HorizontalAlignment = HorizontalAlignment.Left;
            element.VerticalAlignment = VerticalAlignment.Top;
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.RenderTransform = new TranslateTransform(center.X - (element.DesiredSize.Width / 2), center.Y - (element.DesiredSize.Height / 2));
        }
    }

    /// <summary>
    /// The items of the shown level: each segment's presenter (selection, hover, arrow) and the item's icon or header.
    /// </summary>
    internal class ItemsLayer : LayerBase
    {
        private readonly Canvas itemsCanvas = new Canvas() { IsHitTestVisible = false };

        public ItemsLayer()
        {
            this.Root.Children.Add(this.itemsCanvas);
        }

        internal override void Update()
        {
            base.Update();
            this.Root.Children.OfType<VisualStatesItemPresenter>().ToList().ForEach(p => this.Root.Children.Remove(p));
            this.itemsCanvas.Children.Clear();
            foreach (RadialSegment segment in this.Model.Segments)
            {
                var presenter = new VisualStatesItemPresenter()
                {
                    Segment = segment,
                    Width = segment.LayoutSlot.OuterRadius * 2,
                    Height = segment.LayoutSlot.OuterRadius * 2,
                    IsEnabled = segment.TargetItem.IsEnabled,
                    IsHitTestVisible = false,
                };
                presenter.LayoutSlot.OuterRadius = this.Owner != null ? this.Owner.OuterRadiusCache : segment.LayoutSlot.OuterRadius;
                this.Root.Children.Insert(1, presenter);
                presenter.Update();

                var content = new ContentPresenter() { Content = segment.TargetItem.IconContent ?? segment.TargetItem.Header };
                this.itemsCanvas.Children.Add(content);
                PlaceCentered(content, this.GetSegmentCenter(segment));
            }
        }

        internal VisualStatesItemPresenter GetPresenter(RadialSegment segment)
        {
            return this.Root.Children.OfType<VisualStatesItemPresenter>().FirstOrDefault(p => p.Segment == segment);
        }
    }

    /// <summary>
    /// The navigation ring: a button for each item of the shown level that has child items.
    /// </summary>
    internal class NavigateItemLayer : LayerBase
    {
        public NavigateItemLayer()
        {
            this.ButtonsPanel = new Canvas();
            this.Root.Children.Add(this.ButtonsPanel);
        }

        /// <summary>
        /// The navigation buttons.
        /// </summary>
        public Panel ButtonsPanel { get; private set; }

        internal override void Update()
        {
            base.Update();
            this.ButtonsPanel.Children.Clear();
            foreach (RadialSegment segment in this.Model.Segments)
            {
                var button = new NavigationItemButton()
                {
                    Model = segment,
                    Visibility = segment.TargetItem.CanNavigate ? Visibility.Visible : Visibility.Collapsed,
                    IsHitTestVisible = false,
                };
                this.ButtonsPanel.Children.Add(button);
                PlaceCentered(button, this.GetSegmentCenter(segment));
            }
        }
    }
}
