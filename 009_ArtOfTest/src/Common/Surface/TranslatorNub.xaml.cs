/*
 * Places a small nub on a canvas, either near the mouse or at a highlighted rectangle, with one
 * segment for each ancestor in the highlight's parent chain, and opens an element menu from it.
 * Show and ShowAndLock add the control to the canvas and build the segments by walking
 * HighlightInfo.Parent, storing each entry's nub or segment in its Tag. They then position the
 * control and start the Show storyboard. When that storyboard completes, it reveals the segments
 * and, after ShowAndLock, opens the menu. The highlight helpers walk the same Parent chain and
 * cast each Tag to INub, so they rely on the Tags set during Show. Clicking the nub or a segment
 * clears the menu flag across the whole chain before setting its own.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows;
using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.Common.Surface
{
    internal partial class TranslatorNub : UserControl, INub
    {
        /// <summary>
        /// Highlight the nub was shown for; its Parent chain supplies the segments.
        /// </summary>
        HighlightInfo _rootHighlight;
        ElementMenu _menu;
        /// <summary>
        /// Set when the nub itself opened the menu; it keeps MouseLeave from hiding highlights and
        /// is reset through INub.IsMenuShowing by ClearMenuFlags.
        /// </summary>
        bool _isMenuShowing = false;
        /// <summary>
        /// Opacity pulse from 0 to 1 over 0.75 s and back again, repeating forever, applied to the
        /// locked root highlight.
        /// </summary>
        System.Windows.Media.Animation.DoubleAnimation _lockAnimation;
        Canvas _parentCanvas;
        Storyboard _showAnimation;
        /// <summary>
        /// When true, positions are computed in screen coordinates by adding the parent window's
        /// client origin; otherwise they are relative to the parent window.
        /// </summary>
        bool _screenRelative = false;
        /// <summary>
        /// Set by ShowAndLock before the storyboard starts and cleared in sb_Completed after it
        /// opens the menu, so only that one completion opens it.
        /// </summary>
        bool _isShowLock = false;

        internal ElementMenu ElementMenu
        {
            get { return _menu; }
            set { _menu = value; }
        }

        public Canvas ParentCanvas
        {
            get { return _parentCanvas; }
            set { _parentCanvas = value; }
        }

        /// <summary>
        /// Rotation of the nub; each segment reads it when shown to counter-rotate its icon.
        /// </summary>
        public double Angle
        {
            get { return nubAngle.Angle; }
            set { nubAngle.Angle = value; }
        }

        public TranslatorNub(bool screenRelative)
        {
            InitializeComponent();
            this._lockAnimation = new System.Windows.Media.Animation.DoubleAnimation(
               0.0, 1.0, new Duration(TimeSpan.FromSeconds(.75)));

            _lockAnimation.AutoReverse = true;
            _lockAnimation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;

            _showAnimation = (Storyboard)this.FindResource("Show");
            // The Completed handler is attached once here, so it runs after every later run of
            // this same storyboard.
            _showAnimation.Completed += new EventHandler(sb_Completed);

            _screenRelative = screenRelative;
        }

        public void Show(Canvas surface,
                        ArtOfTest.Common.Win32.Window parent,
                        HighlightInfo currentInfo,
                        ElementMenu menu)
        {
            _rootHighlight = currentInfo;
            _menu = menu;
            _parentCanvas = surface;
            // The root Tag must be an INub before HideHighlights or ClearMenuFlags walk the chain.
            currentInfo.Tag = this;


            surface.Children.Add(this);
            SegmentContainer.Children.Clear();
            // Starts at the parent, so the root highlight itself gets no segment; a highlight
            // without a parent leaves the container empty.
            AddTranslatorSegments(currentInfo.Parent);

            if (SegmentContainer.Children.Count > 0)
            {
                double width = 16;
                double segmentsWidth = (SegmentContainer.Children.Count * 35);
                // Puts the pivot left of the segment row, using the nub's 16 units against 35 per
                // segment; with 3 segments originX is 16 / 105, about 0.152, giving an origin of
                // (-0.152, 0.5).
                double originX = width / segmentsWidth;
                this.SegmentContainer.RenderTransformOrigin = new Point(-1 * originX, 0.5);
            }

            int mouseX;
            int mouseY;

            // In freeze mode the stored client coordinates are used instead of the live cursor,
            // and they are converted to screen coordinates only when screen relative.
            if (ArtOfTest.WebAii.Win32.Mouse.FreezeMode)
            {
                mouseX = ArtOfTest.WebAii.Win32.Mouse.FreezeModeClientX;
                mouseY = ArtOfTest.WebAii.Win32.Mouse.FreezeModeClientY;

                if (_screenRelative)
                {
                    System.Drawing.Point p = new System.Drawing.Point(mouseX, mouseY);

                    NativeMethods.User32.ClientToScreen(parent.Handle, ref p);
                    
                    mouseX = p.X;
                    mouseY = p.Y;
                }
            }
            else
            {
                // The live cursor is taken relative to the parent's Location, then shifted by the
                // parent rectangle's top-left when screen relative.
                mouseX = System.Windows.Forms.Cursor.Position.X - parent.Location.X;
                mouseY = System.Windows.Forms.Cursor.Position.Y - parent.Location.Y;

                if (_screenRelative)
                {
                    mouseX += parent.Rectangle.Left;
                    mouseY += parent.Rectangle.Top;
                }
            }

            // Recorded on the highlight before clamping, so it keeps the raw mouse point rather
            // than the nub's final placement.
            this._rootHighlight.MouseLocation = new System.Drawing.Point(mouseX, mouseY);

            {
                int xPos = mouseX;
                // The nub is placed 32 units above the mouse.
                int yPos = mouseY - 32;

                NativeMethods.RECT clientRect = new NativeMethods.RECT();
                NativeMethods.User32.GetClientRect(parent.Handle, ref clientRect);

                if (_screenRelative)
                {
                    // For screen coordinates the client rectangle is moved to the client origin on
                    // screen with its size kept, so the clamp below compares like with like.
                    System.Drawing.Point p = System.Drawing.Point.Empty;
                    NativeMethods.User32.ClientToScreen(parent.Handle, ref p);

                    int width = clientRect.Width;
                    int height = clientRect.Height;

                    clientRect.Left = p.X;
                    clientRect.Top = p.Y;
                    clientRect.Right = clientRect.Left + width;
                    clientRect.Bottom = clientRect.Top + height;
                }

                // Keeps the 32-wide nub inside the right edge: with Right 800 and a mouse x of
                // 790, 822 exceeds 800, so xPos becomes 768. The top is clamped at 0 below.
                xPos = xPos + 32 > clientRect.Right ?
                    (clientRect.Right - 32) :
                    xPos;

                yPos = yPos < 0 ? 0 : yPos;

                // The clamped position is multiplied by the design scaling factors before it is
                // set on the canvas.
                Canvas.SetLeft(this, xPos * ArtOfTest.WebAii.Design.Utils.ScalingFactorX);
                Canvas.SetTop(this, yPos * ArtOfTest.WebAii.Design.Utils.ScalingFactorY);
            }

            this.BeginStoryboard(this._showAnimation);

            // Orientation is only worked out when there are segments; the screen-relative case
            // passes null so DetectBoundries uses the bounds of the screen under the cursor.
            if (SegmentContainer.Children.Count > 0)
            {
                if (_screenRelative)
                { 
                    DetectBoundries(null);
                }
                else
                {
                    DetectBoundries(parent);
                }

            }
        }

        private void DetectBoundries(ArtOfTest.Common.Win32.Window parentWindow)
        {
            // Measures with unlimited space so DesiredSize is the segment row's full natural size,
            // independent of the current layout.
            SegmentContainer.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            double segmentContainerWidth = SegmentContainer.DesiredSize.Width;
            double segmentContainerHeight = SegmentContainer.DesiredSize.Height;

            // Adds the nub's 32 units of width and 11 of height to the segment row's size.
            double totalWidth = segmentContainerWidth + 32;
            double totalHeight = segmentContainerHeight + 11;

            int windowRight;
            int windowBottom;


            if (parentWindow == null)
            {
                // Getting screen info here
                System.Drawing.Rectangle rect = System.Windows.Forms.Screen.GetBounds(System.Windows.Forms.Cursor.Position);
                windowRight = rect.Right;
                windowBottom = rect.Bottom;
            }
            else
            {
                // With a parent window, the limits are its width and height rather than its right
                // and bottom edges.
                windowRight = parentWindow.Rectangle.Width;
                windowBottom = parentWindow.Rectangle.Height;
            }


            // Chooses -45 when the whole row fits to the right and there is room above. For
            // example, with Left 100, row width 70 and windowRight 800, 202 fits; with Top 300 and
            // row height 20, 300 - 31 = 269 is above 0. Otherwise it chooses -90 when only the
            // left edge is inside and there is room above, and 90 when there is no room above.
            if (windowRight > System.Convert.ToInt32(Canvas.GetLeft(this) + totalWidth) &&
                windowBottom > System.Convert.ToInt32(Canvas.GetTop(this) - totalHeight) &&
                System.Convert.ToInt32(Canvas.GetTop(this) - totalHeight) > 0)
            {
                nubAngle.Angle = -45;
                return;
            }

            if (windowRight > System.Convert.ToInt32(Canvas.GetLeft(this)) &&
                windowBottom > System.Convert.ToInt32(Canvas.GetTop(this) - totalHeight) &&
                System.Convert.ToInt32(Canvas.GetTop(this) - totalHeight) > 0)
            {
                nubAngle.Angle = -90;
                return;
            }

            nubAngle.Angle = 90;
        }

        public void ShowAndLock(Canvas surface,
                            ArtOfTest.Common.Win32.Window parent,
                            HighlightInfo currentInfo,
                            ElementMenu menu)
        {
            _rootHighlight = currentInfo;
            _menu = menu;
            _parentCanvas = surface;

            currentInfo.Tag = this;

            surface.Children.Add(this);
            SegmentContainer.Children.Clear();
            AddTranslatorSegments(currentInfo.Parent);

            // No mouse location in ShowAndLock
            currentInfo.MouseLocation = System.Drawing.Point.Empty;

            if (SegmentContainer.Children.Count > 0)
            {
                double width = 16;
                double segmentsWidth = (SegmentContainer.Children.Count * 35);
                double originX = width / segmentsWidth;
                this.SegmentContainer.RenderTransformOrigin = new Point(-1 * originX, 0.5);
            }

            {
                // Anchors the nub at the bottom-right corner of the highlight rectangle, offset by
                // the parent's top-left when screen relative; no clamping or orientation check is
                // done here.
                if (_screenRelative)
                {
                    Canvas.SetLeft(this, currentInfo.Rectangle.X + currentInfo.Rectangle.Width + parent.Rectangle.Left);
                    Canvas.SetTop(this, currentInfo.Rectangle.Y + currentInfo.Rectangle.Height + parent.Rectangle.Top);
                }
                else
                {
                    Canvas.SetLeft(this, currentInfo.Rectangle.X + currentInfo.Rectangle.Width);
                    Canvas.SetTop(this, currentInfo.Rectangle.Y + currentInfo.Rectangle.Height);
                }
            }

            // Must be set before the storyboard starts so that sb_Completed sees it.
            this._isShowLock = true;
            this.BeginStoryboard(this._showAnimation);

            // Calls the click handler directly to lock the root highlight and open the menu; the
            // handler ignores its arguments, so nulls are passed.
            this.originalNubet_MouseLeftButtonUp(null ,null);
        }

        /// <summary>
        /// Runs when the Show storyboard finishes: it reveals each segment and, after ShowAndLock,
        /// opens the menu for the root highlight once more.
        /// </summary>
        void sb_Completed(object sender, EventArgs e)
        {
            foreach (UIElement uiElement in this.SegmentContainer.Children)
            {
                ((TranslatorSegment)uiElement).Show();
            }

            if (_isShowLock)
            {
                this.ElementMenu.Show(_rootHighlight, ParentCanvas, this);
                _isShowLock = false;
            }
        }

        public void ClearMenuFlags()
        {
            ClearMenuFlags(_rootHighlight);
        }

        public void HideHighlights()
        {
            HideHighlights(_rootHighlight);
        }

        public void ShowHighlights()
        {
            ShowHighlights(_rootHighlight);
        }

        #region Private methods
        /// <summary>
        /// Walks up the Parent chain recursively, adding one segment for each ancestor, nearest
        /// first, and pointing that ancestor's Tag at its segment; it stops on null.
        /// </summary>
        private void AddTranslatorSegments(HighlightInfo currentInfo)
        {
            if (currentInfo == null)
            {
                return;
            }

            TranslatorSegment segment = new TranslatorSegment(currentInfo, this);
            segment.Margin = new Thickness(0d, 0d, 0d, 0d);
            currentInfo.Tag = segment;

            SegmentContainer.Children.Add(segment);
            AddTranslatorSegments(currentInfo.Parent);
        }

        private void RenderLayout(ArtOfTest.Common.Win32.Window parentWindow, int segmentCount)
        {
            double totalSize = 32 + (38 * segmentCount);
            double mouseAngle = Math.Abs(nubAngle.Angle);
            double top = Math.Sin(mouseAngle) * totalSize;
            double left = Math.Cos(mouseAngle) * totalSize;

            // Always use mouse position
            int mouseX = System.Windows.Forms.Cursor.Position.X - parentWindow.Location.X;
            int mouseY = System.Windows.Forms.Cursor.Position.Y - parentWindow.Location.Y;

            double xPos = mouseX + left;
            double yPos = mouseY - top;

            if (parentWindow.Rectangle.Contains(new System.Drawing.Point(Convert.ToInt32(xPos),
                                                                    Convert.ToInt32(yPos))))
            {
                return;
            }

            nubAngle.Angle = nubAngle.Angle + 1;

            RenderLayout(parentWindow, segmentCount);
        }
        
        private void originalNubet_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hides every highlight in the chain, then shows only the root's and makes it the
            // surface's current highlight.
            HideHighlights(this._rootHighlight);
            _rootHighlight.Visual.Visibility = System.Windows.Visibility.Visible;
            this.ElementMenu.Surface.CurrentHighlightInfo = _rootHighlight;
        }

        private void originalNubet_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!_isMenuShowing)
            {
                HideHighlights();
            }
        }

        /// <summary>
        /// Collapses each highlight in the chain and removes its opacity animation, skipping any
        /// entry whose nub or segment has its menu flag set. Every Tag in the chain must be an INub
        /// or the cast throws.
        /// </summary>
        private void HideHighlights(HighlightInfo info)
        {
            if (!((INub)info.Tag).IsMenuShowing)
            {
                info.Visual.Visibility = System.Windows.Visibility.Collapsed;
                info.Visual.BeginAnimation(System.Windows.Controls.Border.OpacityProperty, null);
            }

            if (info.Parent != null)
            {
                HideHighlights(info.Parent);
            }
        }

        /// <summary>
        /// Shows this entry's visual, then runs HideHighlights on its ancestors, so they are
        /// collapsed unless their menus are showing.
        /// </summary>
        private void ShowHighlights(HighlightInfo info)
        {
            info.Visual.Visibility = System.Windows.Visibility.Visible;

            if (info.Parent != null)
            {
                HideHighlights(info.Parent);
            }
        }

        /// <summary>
        /// Resets the menu flag on every nub and segment in the chain and sends segments back with
        /// HideNub.
        /// </summary>
        private void ClearMenuFlags(HighlightInfo info)
        {
            ((INub)info.Tag).IsMenuShowing = false;

            if (info.Tag is TranslatorSegment)
            {
                ((TranslatorSegment)info.Tag).HideNub();
            }

            if (info.Parent != null)
            {
                ClearMenuFlags(info.Parent);
            }
        }

        #endregion

        private void originalNubet_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Flags are cleared before hiding, so highlights locked earlier by another nub or
            // segment collapse too.
            ClearMenuFlags();
            HideHighlights();

            _isMenuShowing = true;
            this.ElementMenu.Show(_rootHighlight, ParentCanvas, this);
            _rootHighlight.Visual.Visibility = System.Windows.Visibility.Visible;
            // Starts the repeating opacity pulse that marks this highlight as locked;
            // HideHighlights removes it.
            _rootHighlight.Visual.BeginAnimation(System.Windows.Controls.Border.OpacityProperty, _lockAnimation);
        }

        #region INub Members

        public FrameworkElement Nub
        {
            get { return originalNubet; }
        }

        public void RemoveNub()
        {
        }

        public bool IsMenuShowing
        {
            get
            {
                return _isMenuShowing;
            }
            set
            {
                _isMenuShowing = value;
            }
        }
        #endregion
    }
}
