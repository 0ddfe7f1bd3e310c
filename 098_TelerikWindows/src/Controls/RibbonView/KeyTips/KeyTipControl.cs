/*
 * Shows the resolved access text of one target Element as a key tip and positions it over that
 * element in VisualRoot coordinates. Each measure pass computes a point from the key tip's own
 * measured size, the element's type, its flow direction and, when set, the shared horizontal lines
 * in LineInfo. The point is written into the ParentPopup offsets. The Position and ParentPopup
 * setters both push the offsets, so the popup can be assigned before or after layout. Element and
 * VisualRoot should be set before layout. InitializeChild decides visibility and content, and
 * AreClose compares the element positions of two key tips along one axis.
 */
namespace Telerik.Windows.Controls.RibbonView.KeyTips
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Controls.RibbonView.Primitives;

    /// <summary>
    /// KeyTipControl class.
    /// </summary>
    [Themable]
    public class KeyTipControl : ContentControl, IThemable
    {
        /// <summary>
        /// Last computed key tip location, relative to VisualRoot; only its setter updates the
        /// popup offsets.
        /// </summary>
        private Point position;
        private Popup parentPopup;

        /// <summary>
        /// Initializes static members of the <see cref="KeyTipControl" /> class.
        /// </summary>
        static KeyTipControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(KeyTipControl), new FrameworkPropertyMetadata(typeof(KeyTipControl)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyTipControl" /> class.
        /// </summary>
        public KeyTipControl()
        {
            this.ResetTheme();
        }

        /// <summary>
        /// Resets all theme related templates. 
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(KeyTipControl));
        }

        internal string AccessText { get; set; }

        internal Action Activated { get; set; }
        internal KeyTipType Type { get; set; }

        internal UIElement Element { get; set; }

        internal KeyTipsLineInfo LineInfo { get; set; }

        internal KeyTipLevel Level { get; set; }

        internal Point ElementPosition { get; set; }

        internal bool IsKeyboardNavigationElementOnly { get; set; }

        internal UIElement VisualRoot { get; set; }

        /// <summary>
        /// Lowercase form of the resolved text using the current culture; it is an empty string
        /// when no source has text.
        /// </summary>
        internal string AccessTextLower
        {
            get
            {
                return this.AccessTextResult.ToLower();
            }
        }

        internal Popup ParentPopup
        {
            get
            {
                return this.parentPopup;
            }
            set
            {
                // Applies the current position at once, so a popup assigned after measuring still
                // opens at the right place.
                this.parentPopup = value;
                this.SetParentPopupOffsets();
            }
        }

        private Point Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
                this.SetParentPopupOffsets();
            }
        }

        /// <summary>
        /// Falls back in order: the explicit AccessText, then the element's access text from
        /// KeyTipService, then its alt access text, else an empty string.
        /// </summary>
        private string AccessTextResult
        {
            get
            {
                if (!string.IsNullOrEmpty(this.AccessText))
                {
                    return this.AccessText;
                }

                string accessText = KeyTipService.GetAccessText(this.Element);
                if (!string.IsNullOrEmpty(accessText))
                {
                    return accessText;
                }

                string altAccessText = KeyTipService.GetAltAccessText(this.Element);
                if (!string.IsNullOrEmpty(altAccessText))
                {
                    return altAccessText;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Only a Control target can show a tip; a null or non-Control Element leaves the key tip
        /// collapsed.
        /// </summary>
        internal void InitializeChild()
        {
            var control = this.Element as Control;
            bool elementIsVisible = false;
            if (control != null)
            {
                elementIsVisible = control.Visibility == Visibility.Visible;
                // IsVisible is false when any ancestor is hidden, so tips for elements inside
                // collapsed containers stay collapsed.
                elementIsVisible = control.IsVisible;
                if (elementIsVisible)
                {
                    // A disabled target gets a disabled key tip drawn at 0.7 opacity.
                    this.Opacity = control.IsEnabled ? 1 : .7;
                    this.IsEnabled = control.IsEnabled;
                    this.Content = this.AccessTextResult;
                }
            }

            this.Visibility = elementIsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Refreshes ElementPosition only; the popup is not moved until the next measure.
        /// </summary>
        internal void InvalidatePosition()
        {
            this.ElementPosition = this.GetOffsetFromRoot(this.Element);
        }

        /// <summary>
        /// Along one axis, true when both starts are equal, when the other start falls within this
        /// element's span, or when this element starts later and the other span reaches this
        /// element's midpoint. Example: this X=100, width 40; other X=90, width 40 gives 100&gt;=90
        /// and 130&gt;=120, so true. The test is not symmetric.
        /// </summary>
        internal bool AreClose(KeyTipControl control, bool isVertical)
        {
            var mainValue = isVertical ? this.ElementPosition.Y : this.ElementPosition.X;
            var secondValue = isVertical ? control.ElementPosition.Y : control.ElementPosition.X;

            var mainSize = isVertical ? this.Element.DesiredSize.Height : this.Element.DesiredSize.Width;
            var secondSize = isVertical ? control.Element.DesiredSize.Height : control.Element.DesiredSize.Width;

            bool equal = mainValue == secondValue;
            bool contains = mainValue <= secondValue && mainValue + mainSize >= secondValue;
            bool halfContains = mainValue >= secondValue && secondValue + secondSize >= mainValue + mainSize / 2d;

            return equal || contains || halfContains;
        }

        /// <summary>
        /// MeasureOverride.
        /// </summary>
        /// <param name="availableSize">The available size.</param>
        /// <returns>
        /// The size.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The popup is repositioned on every measure pass, because the placement depends on
            // the key tip's own measured size.
            Size resultSize = base.MeasureOverride(availableSize);
            this.CalculatePosition(resultSize);
            return resultSize;
        }

        /// <summary>
        /// OnInitialized.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(KeyTipControl));
        }

        private Point GetImageOffset(out Image image)
        {
            image = this.Element.FindChildByType<Image>();
            Point position = this.GetOffsetFromRoot(image);
            return position;
        }

        private Point GetContentControlPosition()
        {
            ContentControl control = this.Element.FindChildByType<ContentControl>();
            Point position = this.GetOffsetFromRoot(control);
            return position;
        }

        /// <summary>
        /// Any exception, such as a null element or one that shares no tree with VisualRoot, yields
        /// (0,0).
        /// </summary>
        private Point GetOffsetFromRoot(UIElement element)
        {
            Point point = new Point();
            try
            {
                point = element.TranslatePoint(new Point(0, 0), this.VisualRoot);
            }
            catch
            {
            }

            return point;
        }

        /// <summary>
        /// Starts from the element's top-left in VisualRoot space and adjusts it by Type. A Type
        /// that is not matched below keeps that top-left corner.
        /// </summary>
        private void CalculatePosition(Size size)
        {
            if (this.Element != null)
            {
                Point keyTipPosition = this.GetOffsetFromRoot(this.Element);
                this.ElementPosition = keyTipPosition;

                // +1 for left-to-right, -1 for right-to-left; horizontal shifts are multiplied by
                // it so they go the other way in mirrored layout.
                int factor = (int)((FrameworkElement)this.Element).FlowDirection == (int)global::System.Windows.FlowDirection.LeftToRight ? 1 : -1;
                switch (this.Type)
                {
                    case KeyTipType.BackstageItem:
                        // Places the tip directly left of the element's inner ContentControl. If
                        // no ContentControl is found, the offset is (0,0), so X becomes
                        // -size.Width. Y stays at the element's top.
                        Point position = this.GetContentControlPosition();
                        keyTipPosition.X = position.X - size.Width;
                        break;
                    case KeyTipType.ApplicationMenu:
                        // Centers the tip on the element. Example: an element 60 wide with a tip
                        // 20 wide moves X by 20; Y is centered the same way.
                        keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) / 2.0 * factor);
                        keyTipPosition.Y = keyTipPosition.Y + ((this.Element.RenderSize.Height - size.Height) / 2.0);
                        break;
                    case KeyTipType.QuickAccessItem:
                        keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) / 2.0 * factor);
                        // Vertically, the tip starts one unit above the element's middle.
                        keyTipPosition.Y = keyTipPosition.Y + ((this.Element.RenderSize.Height / 2) - 1);
                        break;
                    case KeyTipType.TabItem:
                    case KeyTipType.Backstage:
                        keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) / 2.0 * factor);
                        // The tip starts 10 units above the element's bottom edge, so it overlaps
                        // that edge.
                        keyTipPosition.Y = keyTipPosition.Y + (this.Element.RenderSize.Height - 10);
                        break;
                    case KeyTipType.LargeButton:
                        this.UpdateLargeButtonPosition(ref keyTipPosition, size);
                        break;
                    case KeyTipType.SmallButton:
                    case KeyTipType.MediumButton:
                        this.UpdateSmallButtonPosition(ref keyTipPosition, size);
                        break;
                    case KeyTipType.RibbonGroup:
                    case KeyTipType.GroupChrome:
                        if (this.LineInfo != null)
                        {
                            // Group tips align with the lowest line. A GroupChrome is flush with
                            // its right edge, a drop-down button is centered, and other elements
                            // keep their X.
                            keyTipPosition.Y = this.LineInfo.LineD;
                        }

                        GroupChrome group = this.Element as GroupChrome;
                        if (group != null)
                        {
                            keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) * factor);
                        }

                        RadDropDownButton groupDropDown = this.Element as RadDropDownButton;
                        if (groupDropDown != null)
                        {
                            keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) / 2.0 * factor);
                        }

                        break;
                    case KeyTipType.Gallery:
                        keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) / 2.0 * factor);
                        if (this.LineInfo != null)
                        {
                            // Galleries use the third line when lines exist, otherwise 10 units
                            // above their bottom edge.
                            keyTipPosition.Y = this.LineInfo.LineC;
                        }
                        else
                        {
                            keyTipPosition.Y = keyTipPosition.Y + (this.Element.RenderSize.Height - 10);
                        }

                        break;
                    case KeyTipType.Unknown:
                        this.UpdateLargeButtonPosition(ref keyTipPosition, size);
                        break;
                }

                if (factor == -1)
                {
                    // In right-to-left layout, the tip's own width is subtracted so that it
                    // extends from the computed X in the mirrored direction.
                    keyTipPosition.X -= size.Width;
                }

                this.Position = new Point(keyTipPosition.X, keyTipPosition.Y);
            }
        }

        /// <summary>
        /// Does nothing until a popup is assigned.
        /// </summary>
        private void SetParentPopupOffsets()
        {
            if (this.ParentPopup != null)
            {
                this.ParentPopup.HorizontalOffset = this.Position.X;
                this.ParentPopup.VerticalOffset = this.Position.Y;
            }
        }

        /// <summary>
        /// Computes X from the first Image inside the element, or centers the tip when there is
        /// none. Example: element X=100, image X=104, width 16 gives 100 + 8 + 2 = 110.
        /// </summary>
        private void UpdateSmallButtonPosition(ref Point keyTipPosition, Size size)
        {
            Point imagePosition = new Point();
            Image image = null;
            imagePosition = this.GetImageOffset(out image);

            int factor = (int)((FrameworkElement)this.Element).FlowDirection == (int)global::System.Windows.FlowDirection.LeftToRight ? 1 : -1;
            if (image != null)
            {
                keyTipPosition.X += ((image.ActualWidth / 2.0) + ((imagePosition.X - keyTipPosition.X) / 2.0)) * factor;
            }
            else
            {
                keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) / 2.0 * factor);
            }

            if (this.LineInfo != null)
            {
                // Threshold is LineB plus half the tip height. Example: LineB=40 and tip height 16
                // give 48; an element at Y=10 with height 22 ends at 32, below 48, so it takes
                // LineA. A top past 48 takes LineC, and anything else takes LineB.
                double imageCenterX = this.LineInfo.LineB + (size.Height / 2.0);
                double height = this.Element.RenderSize.Height;
                if (keyTipPosition.Y + height < imageCenterX)
                {
                    keyTipPosition.Y = this.LineInfo.LineA;
                }
                else if (keyTipPosition.Y > imageCenterX)
                {
                    keyTipPosition.Y = this.LineInfo.LineC;
                }
                else
                {
                    keyTipPosition.Y = this.LineInfo.LineB;
                }
            }
            else
            {
                if (image != null)
                {
                    // Without lines, Y is the midpoint between the element top and the image
                    // bottom. Example: Y=10, image Y=14, height 16 gives 20. With no image, Y
                    // stays unchanged.
                    keyTipPosition.Y = keyTipPosition.Y + (((image.ActualHeight + imagePosition.Y) - keyTipPosition.Y) / 2.0);
                }
            }
        }

        /// <summary>
        /// With lines, the tip is centered horizontally and snapped to LineC. Otherwise it is
        /// offset from the image's position and half its size; with no image, the position is left
        /// unchanged.
        /// </summary>
        private void UpdateLargeButtonPosition(ref Point keyTipPosition, Size size)
        {
            int factor = (int)((FrameworkElement)this.Element).FlowDirection == (int)global::System.Windows.FlowDirection.LeftToRight ? 1 : -1;
            if (this.LineInfo != null)
            {
                keyTipPosition.X = keyTipPosition.X + ((this.Element.RenderSize.Width - size.Width) / 2.0 * factor);
                keyTipPosition.Y = this.LineInfo.LineC;
            }
            else
            {
                Image image = null;
                Point imagePosition = this.GetImageOffset(out image);
                if (image != null)
                {
                    keyTipPosition.Y += (image.ActualHeight / 2) + ((imagePosition.Y - keyTipPosition.Y) / 2.0);
                    keyTipPosition.X += ((image.ActualWidth / 2.0) + ((imagePosition.X - keyTipPosition.X) / 2.0)) * factor;
                }
            }
        }
    }
}
