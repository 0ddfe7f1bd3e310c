/*
 * Limits where a WindowBase may be placed and how large it may be.
 * UpdatePropertiesDependantOnWindow stores the restriction flags and computes the allowed area
 * from the application bounds and a margin; CoerceBoundingBox then checks each requested move or
 * resize against the window's size limits and that area. The area must be updated before coercing,
 * since CoerceBoundingBox only reads the stored values.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls.Navigation;

namespace Telerik.Windows.Controls.Navigation.Positioning
{
    internal class PositionHelper
    {
        private WindowBase window;

        public PositionHelper(WindowBase window)
        {
            this.window = window;
        }

        /// <summary>
        /// A NaN minimum is read as 0; MaxWidth and MaxHeight are passed through unchanged.
        /// </summary>
        public double MinWidth
        {
            get
            {
                return !double.IsNaN(this.window.MinWidth) ? this.window.MinWidth : 0;
            }
        }

        public double MaxWidth
        {
            get
            {
                return this.window.MaxWidth;
            }
        }

        public double MinHeight
        {
            get
            {
                return !double.IsNaN(this.window.MinHeight) ? this.window.MinHeight : 0;
            }
        }

        public double MaxHeight
        {
            get
            {
                return this.window.MaxHeight;
            }
        }

        public Rect RestrictedArea
        {
            get;
            private set;
        }

        public bool IsRestricted
        {
            get;
            private set;
        }

        public bool IsRestrictedWhenMaximized
        {
            get;
            private set;
        }

        /// <summary>
        /// Example: app at (100,50) of size 800x600, margin 10 on every side and isRestricted give
        /// the area (110,60,780,580); width and height never go below 0. Without the restriction
        /// the area is the full app rectangle. IsRestrictedWhenMaximized is only stored here.
        /// </summary>
        public void UpdatePropertiesDependantOnWindow(Point appLocation, Size appSize, bool isRestricted, Thickness restrictedAreaMargin, bool isRestrictedWhenMaximized)
        {
            this.IsRestricted = isRestricted;
            this.IsRestrictedWhenMaximized = isRestrictedWhenMaximized;

            if (isRestricted)
            {
                var restrictedAreaLeft = appLocation.X + restrictedAreaMargin.Left;
                var restrictedAreaWidth = Math.Max(appSize.Width - restrictedAreaMargin.Right - restrictedAreaMargin.Left, 0);

                var restrictedAreaTop = appLocation.Y + restrictedAreaMargin.Top;
                var restrictedAreaHeight = Math.Max(appSize.Height - restrictedAreaMargin.Bottom - restrictedAreaMargin.Top, 0);

                this.RestrictedArea = new Rect(restrictedAreaLeft, restrictedAreaTop, restrictedAreaWidth, restrictedAreaHeight);
            }
            else
            {
                this.RestrictedArea = new Rect(appLocation, appSize);
            }
        }

        /// <summary>
        /// The size is capped by the area size even when the window is not restricted, since the
        /// area then equals the app bounds.
        /// </summary>
        public Rect CoerceBoundingBox(Rect initialRect, Rect destinationRect, bool isResize)
        {
            bool isLeftBorderResized = isResize && destinationRect.Left != initialRect.Left;
            bool isTopBorderResized = isResize && destinationRect.Top != initialRect.Top;

            var location = new Point(destinationRect.X, destinationRect.Y);
            var size = new Size(destinationRect.Width, destinationRect.Height);

            // Apply MinWidth/MaxWidth and MinHeight/MaxHeight.
            size.Width = MathUtilities.Clamp(size.Width, this.MinWidth, Math.Min(this.MaxWidth, this.RestrictedArea.Width));
            size.Height = MathUtilities.Clamp(size.Height, this.MinHeight, Math.Min(this.MaxHeight, this.RestrictedArea.Height));

            // Adjust the position to MinWidth/MaxWidth and MinHeight/MaxHeight when resizing
            if (isLeftBorderResized && size.Width != destinationRect.Width)
            {
                // Keeps the right edge fixed when the dragged left edge got clamped. Example:
                // initial span 100 to 400, left edge dragged to 250 with MinWidth 200 gives width
                // 200 and X 200.
                location.X = initialRect.Right - size.Width;
            }
            if (isTopBorderResized && size.Height != destinationRect.Height)
            {
                location.Y = initialRect.Bottom - size.Height;
            }

            if (this.IsRestricted)
            {
                // Restrict the left border position when resizing
                if (isResize)
                {
                    // Left edge moved and width not clamped: the edge is pushed to at least the
                    // area's left and the width shrinks by the same amount, so the right edge
                    // stays. Example: area left 110, X 90, width 320 give X 110 and width 300.
                    if (isLeftBorderResized && destinationRect.Width == size.Width)
                    {
                        var oldLocation = location.X;
                        location.X = Math.Max(location.X, this.RestrictedArea.Left);
                        size.Width -= location.X - oldLocation;
                    }
                    else if (!isLeftBorderResized)
                    {
                        // Otherwise the width is capped at the distance from the left edge to the
                        // area's right edge.
                        var restrictAreaOffset = Math.Abs(this.RestrictedArea.Right - location.X);
                        size.Width = Math.Min(size.Width, restrictAreaOffset);
                    }

                    // Same rules for the top edge and the height.
                    if (isTopBorderResized && destinationRect.Height == size.Height)
                    {
                        var oldLocation = location.Y;
                        location.Y = Math.Max(location.Y, this.RestrictedArea.Top);
                        size.Height -= location.Y - oldLocation;
                    }
                    else if (!isTopBorderResized)
                    {
                        var restrictAreaOffset = Math.Abs(this.RestrictedArea.Bottom - location.Y);
                        size.Height = Math.Min(size.Height, restrictAreaOffset);
                    }
                }
                else
                {
                    // A move keeps the whole rectangle inside the area.
                    location.X = MathUtilities.Clamp(location.X, this.RestrictedArea.Left, this.RestrictedArea.Right - size.Width);
                    location.Y = MathUtilities.Clamp(location.Y, this.RestrictedArea.Top, this.RestrictedArea.Bottom - size.Height);
                }
            }
            else
            {
                // Unrestricted: at least 10 units of width, or the whole width if narrower, stay
                // inside the area, and the top stays between 10 above the area's top and 10 above
                // its bottom. Example: area 0 to 800 and width 300 allow X from -290 to 790.
                location.X = MathUtilities.Clamp(location.X, this.RestrictedArea.Left + Math.Min(size.Width, 10) - size.Width, this.RestrictedArea.Right - 10);
                location.Y = MathUtilities.Clamp(location.Y, this.RestrictedArea.Top - 10, this.RestrictedArea.Bottom - 10);
            }

            return new Rect(location.X, location.Y, size.Width, size.Height);
        }
    }
}
