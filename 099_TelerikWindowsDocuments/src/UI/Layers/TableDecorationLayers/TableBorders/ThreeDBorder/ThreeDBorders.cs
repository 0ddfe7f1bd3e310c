using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.ThreeDBorder
{
    /// <summary>
    /// The three-dimensional border styles: a band of two halves, one in the border's colour and one in the colour
    /// halfway to white. Embossed, the light half is on the top or left; engraved, on the bottom or right. The band
    /// is at least two units thick (one a half), centred on the border line.
    /// </summary>
    internal static class ThreeDBorderHelper
    {
        internal const float MinimumThickness = 2;

        internal static Grid CreateContent(bool vertical, out Rectangle first, out Rectangle second)
        {
            Grid grid = new Grid();
            first = new Rectangle();
            second = new Rectangle();
            if (vertical)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                Grid.SetColumn(second, 1);
            }
            else
            {
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                Grid.SetRow(second, 1);
            }

            grid.Children.Add(first);
            grid.Children.Add(second);
            return grid;
        }

        internal static void Update(TableBorderUIElement element, bool isEngraved, Rectangle first, Rectangle second)
        {
            if (element.AssociatedBorderGridItem != null)
            {
                Color dark = element.AssociatedBorderGridItem.Border.Color;
                Color light = dark.Lighter();
                first.Fill = new SolidColorBrush(isEngraved ? dark : light);
                second.Fill = new SolidColorBrush(isEngraved ? light : dark);
                element.Visibility = Visibility.Visible;
            }
            else
            {
                element.Visibility = Visibility.Hidden;
            }
        }

        internal static float Thickness(float size)
        {
            return Math.Max(MinimumThickness, size);
        }
    }

    /// <summary>
    /// A three-dimensional vertical border: light and dark halves side by side.
    /// </summary>
    public class ThreeDVerticalBorder : VerticalTableBorderUIElement
    {
        private readonly Rectangle first;
        private readonly Rectangle second;
        private bool isEngraved;

        public ThreeDVerticalBorder()
        {
            this.Content = ThreeDBorderHelper.CreateContent(true, out this.first, out this.second);
        }

        /// <summary>
        /// Engraved (dark half first) rather than embossed.
        /// </summary>
        public bool IsEngraved
        {
            get
            {
                return this.isEngraved;
            }

            set
            {
                if (this.isEngraved != value)
                {
                    this.isEngraved = value;
                    this.UpdateUIOverride();
                }
            }
        }

        protected override void UpdateUIOverride()
        {
            ThreeDBorderHelper.Update(this, this.isEngraved, this.first, this.second);
        }

        public override void UpdateSize(float width, float height)
        {
            float thickness = ThreeDBorderHelper.Thickness(width);
            this.Margin = new Thickness(-thickness / 2, -thickness / 2, 0, 0);
            base.UpdateSize(thickness, height + thickness);
        }
    }

    /// <summary>
    /// A three-dimensional horizontal border: light and dark halves one above the other.
    /// </summary>
    public class ThreeDHorizontalBorder : HorizontalTableBorderUIElement
    {
        private readonly Rectangle first;
        private readonly Rectangle second;
        private bool isEngraved;

        public ThreeDHorizontalBorder()
        {
            this.Content = ThreeDBorderHelper.CreateContent(false, out this.first, out this.second);
        }

        /// <summary>
        /// Engraved (dark half first) rather than embossed.
        /// </summary>
        public bool IsEngraved
        {
            get
            {
                return this.isEngraved;
            }

            set
            {
                if (this.isEngraved != value)
                {
                    this.isEngraved = value;
                    this.UpdateUIOverride();
                }
            }
        }

        protected override void UpdateUIOverride()
        {
            ThreeDBorderHelper.Update(this, this.isEngraved, this.first, this.second);
        }

        public override void UpdateSize(float width, float height)
        {
            float thickness = ThreeDBorderHelper.Thickness(height);
            this.Margin = new Thickness(-thickness / 2, -thickness / 2, 0, 0);
            base.UpdateSize(width + thickness, thickness);
        }
    }

    /// <summary>
    /// A three-dimensional border's crossing: a square split as the vertical band is.
    /// </summary>
    public class ThreeDCrossBorder : CrossTableBorderUIElement
    {
        private readonly Rectangle first;
        private readonly Rectangle second;
        private bool isEngraved;

        public ThreeDCrossBorder()
        {
            this.Content = ThreeDBorderHelper.CreateContent(true, out this.first, out this.second);
        }

        /// <summary>
        /// Engraved (dark half first) rather than embossed.
        /// </summary>
        public bool IsEngraved
        {
            get
            {
                return this.isEngraved;
            }

            set
            {
                if (this.isEngraved != value)
                {
                    this.isEngraved = value;
                    this.UpdateUIOverride();
                }
            }
        }

        protected override void UpdateUIOverride()
        {
            ThreeDBorderHelper.Update(this, this.isEngraved, this.first, this.second);
        }

        public override void UpdateSize(float width, float height)
        {
            float horizontal = ThreeDBorderHelper.Thickness(width);
            float vertical = ThreeDBorderHelper.Thickness(height);
            this.Margin = new Thickness(-horizontal / 2, -vertical / 2, 0, 0);
            base.UpdateSize(horizontal, vertical);
        }
    }
}
