/*
 * Shows, fades and hides a RadRichTextBox's selection mini toolbar and image mini toolbar in
 * response to the Register* calls that report mouse, keyboard and unload events. Releasing the
 * left button over selected text shows the selection toolbar above the pointer at zero opacity.
 * Later mouse moves queue an opacity update that fades it with distance or hides it once the
 * pointer strays too far. ShowRelativeTo instead shows it fully opaque with fading turned off.
 * Selection changes reach RegisterSelectionChanged through the SelectionContextListener callback,
 * which shows the image toolbar beside a single selected image and hides it otherwise. Two shown
 * flags make the Hide methods act only on a toolbar this manager has shown.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands.ContextListeners;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    using Windows = System.Windows;

    internal class MiniToolBarManager
    {
        /// <summary>
        /// Pixel offsets from the pointer or image to the toolbar's top-left corner; the Y offset
        /// is further reduced by the toolbar height so the toolbar sits above the pointer.
        /// </summary>
        private const int SelectionMiniToobarXOffset = -1;
        private const int SelectionMiniToobarYOffset = -16;
        private const int ImageMiniToobarXOffset = 8;

        /// <summary>
        /// Distance thresholds in pixels, measured from the pointer to the toolbar's rectangle by
        /// GetDistanceToRect; beyond 100 vertically or 115 horizontally the toolbars are hidden.
        /// </summary>
        private const int DistanceToBecomeFullyTransparent = 18;
        private const int VerticalDistanceToHide = 100;
        private const int HorizontalDistanceToHide = 115;

        private readonly RadRichTextBox radRichTextBox;
        /// <summary>
        /// Last location computed by ShowTransparentSelectionMiniToolBar; SetOpacityOrHide measures
        /// pointer distance against the rectangle at this point.
        /// </summary>
        private Windows.Point selectionMiniToolBarLocation;
        private bool isSelectionMiniToobarShown;
        private bool isImageMiniToolBarShown;
        /// <summary>
        /// True only while the toolbar was shown by ShowSemitransparentSelectionMiniToolBar;
        /// ShowRelativeTo clears it so an explicitly shown toolbar stays opaque while the mouse
        /// moves.
        /// </summary>
        private bool alterOpacityOnMouseMove;
        private Windows.Point currentMousePosition;
        /// <summary>
        /// Set when the button is released with Ctrl or Shift held; the show is then deferred to
        /// RegisterKeyUp, and currentMousePosition keeps tracking the pointer until then.
        /// </summary>
        private bool showOnKeyUp;

        private readonly SelectionContextListener selectionListener;

        public MiniToolBarManager(RadRichTextBox radRichTextBox)
        {
            this.radRichTextBox = radRichTextBox;
            // The listener calls RegisterSelectionChanged, which drives the image toolbar
            // independently of the mouse handlers.
            this.selectionListener = new SelectionContextListener(this.radRichTextBox, this.RegisterSelectionChanged);
        }

        #region Register Mouse/Keyboard

        internal void RegisterMouseWheel()
        {
            this.HideMiniToolBars();
        }

        internal void RegisterMouseLeftButtonDown()
        {
            this.HideMiniToolBars();
        }

        internal void RegisterMouseLeftButtonUp(Windows.Point position, bool ctrlOrShiftPressed)
        {
            if (this.radRichTextBox.IsSelectionMiniToolBarEnabled)
            {
                // With a modifier held the show is postponed, because the coming key events would
                // otherwise hide it again through RegisterKeyDown.
                if (ctrlOrShiftPressed)
                {
                    this.showOnKeyUp = true;
                    this.currentMousePosition = position;
                    return;
                }

                this.ShowSemitransparentSelectionMiniToolBar(position);
            }
        }

        internal void RegisterMouseRightButtonDown()
        {
            this.HideMiniToolBars();
        }

        internal void ShowRelativeTo(Windows.Point position)
        {
            if (this.radRichTextBox.IsSelectionMiniToolBarEnabled)
            {
                // An empty selection is accepted here, so a caller can show the toolbar at a caret
                // position; otherwise the same text rule applies as for mouse-driven shows.
                if (this.radRichTextBox.Document.Selection.IsEmpty || this.IsDocumentSelectionValidToShowToolBar())
                {
                    this.alterOpacityOnMouseMove = false;

                    this.ShowTransparentSelectionMiniToolBar(position, false);
                    this.SetSelectionMiniToolBarOpacity(1.0);
                }
            }
        }

        internal void RegisterMouseMove(Windows.Point position)
        {
            if (this.showOnKeyUp)
            {
                this.currentMousePosition = position;
            }

            if (this.radRichTextBox.IsSelectionMiniToolBarEnabled && this.isSelectionMiniToobarShown && this.alterOpacityOnMouseMove)
            {
                // The opacity update is queued on the dispatcher rather than run inside the move
                // handler, and it uses the captured position, not the latest one.
                this.radRichTextBox.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        this.SetOpacityOrHide(position, this.selectionMiniToolBarLocation);
                    }));
            }
        }

        internal void RegisterKeyDown()
        {
            this.HideMiniToolBars();
        }

        internal void RegisterKeyUp()
        {
            if (this.showOnKeyUp)
            {
                // The show uses the last position seen by RegisterMouseLeftButtonUp or
                // RegisterMouseMove.
                this.ShowSemitransparentSelectionMiniToolBar(this.currentMousePosition);
                this.showOnKeyUp = false;
            }
        }

        internal void RegisterParentUnload()
        {
            this.HideMiniToolBars();
        }

        internal void RegisterDisablingSelectionMiniToolBar()
        {
            this.HideSelectionMiniToolBar();
        }

        internal void RegisterDisablingImageMiniToolBar()
        {
            this.HideImageMiniToolBar();
        }

        #endregion

        #region Selection Behavior

        private void RegisterSelectionChanged()
        {
            Inline inline = this.radRichTextBox.Document.Selection.GetSelectedSingleInline();
            // Only a selection that resolves to a single image, inline or floating, shows the
            // image toolbar; any other selection hides it.
            if (inline is ImageInline || inline is FloatingImageBlock)
            {
                this.ShowImageMiniToolBar(inline);
            }
            else
            {
                this.HideImageMiniToolBar();
            }
        }

        /// <summary>
        /// Moves the toolbar left or up only as far as needed so its right and bottom edges fit
        /// inside the application area; the left and top edges are not clamped. Example: area width
        /// 1920, X 1850, toolbar width 200 gives Right 2050, so X becomes 1720.
        /// </summary>
        private Windows.Point AdjustLocationToFitPlugin(Windows.Point location)
        {
            Windows.Size applicationSize = GetApplicationSize();
            Windows.Rect miniToolBarRect = this.GetMiniToolBarRect(location);

            double newX = location.X;
            if (miniToolBarRect.Right > applicationSize.Width)
            {
                newX = applicationSize.Width - miniToolBarRect.Width;
            }

            double newY = location.Y;
            if (miniToolBarRect.Bottom > applicationSize.Height)
            {
                newY = applicationSize.Height - miniToolBarRect.Height;
            }

            Windows.Point result = new Windows.Point(newX, newY);

            return result;
        }

        private static Windows.Size GetApplicationSize()
        {
            // When browser-hosted, the limit is the main window's content (or the window itself);
            // otherwise it is the whole virtual screen across all monitors.
            if (Windows.Interop.BrowserInteropHelper.IsBrowserHosted)
            {
                Windows.FrameworkElement mainWindow = Windows.Application.Current.MainWindow.Content as Windows.FrameworkElement ?? Windows.Application.Current.MainWindow;
                return new Windows.Size(mainWindow.ActualWidth, mainWindow.ActualHeight);
            }

            return new Windows.Size(Windows.SystemParameters.VirtualScreenWidth, Windows.SystemParameters.VirtualScreenHeight);
        }

        /// <summary>
        /// Returns 0 for a point strictly inside the rectangle. Beside the rectangle's span on one
        /// axis, it returns the gap on the other axis. Off a corner, it returns the larger of the
        /// two gaps, and isHorizontal says which axis it came from. Example: point (10,10),
        /// rectangle at (20,30) size 50x20 gives an X gap of 10 and a Y gap of 20, so it returns 20
        /// with isHorizontal false.
        /// </summary>
        private static double GetDistanceToRect(Windows.Point point, Windows.Rect rect, out bool isHorizontal)
        {
            if (point.X > rect.Left && point.X < rect.Right && point.Y > rect.Top && point.Y < rect.Bottom)
            {
                isHorizontal = true;

                return 0;
            }

            // Each gap is the distance to the nearer of the two opposite edges.
            double xDistance = Math.Min(Math.Abs(point.X - rect.Left), Math.Abs(point.X - rect.Right));
            double yDistance = Math.Min(Math.Abs(point.Y - rect.Top), Math.Abs(point.Y - rect.Bottom));

            if (point.X > rect.Left && point.X < rect.Right)
            {
                isHorizontal = false;
                return yDistance;
            }

            if (point.Y > rect.Top && point.Y < rect.Bottom)
            {
                isHorizontal = true;
                return xDistance;
            }

            if (xDistance >= yDistance)
            {
                isHorizontal = true;
                return xDistance;
            }

            isHorizontal = false;
            return yDistance;
        }

        private void SetSelectionMiniToolBarOpacity(double opacity)
        {
            if (this.radRichTextBox.SelectionMiniToolBar != null)
            {
                this.radRichTextBox.SelectionMiniToolBar.SetOpacity(opacity);
            }
        }

        /// <summary>
        /// Requires at least one selected span layout box, and that the selection either resolves
        /// to no single inline or resolves to a Span, so a lone selected image does not show the
        /// selection toolbar.
        /// </summary>
        private bool IsDocumentSelectionValidToShowToolBar()
        {
            if (DocumentHasSelectedText(this.radRichTextBox.Document))
            {
                var selectedInline = this.radRichTextBox.Document.Selection.GetSelectedSingleInline();
                return selectedInline == null || selectedInline is Span;
            }

            return false;
        }

        private static bool DocumentHasSelectedText(RadDocument document)
        {
            if (document.Selection.IsEmpty)
            {
                return false;
            }

            foreach (var box in document.Selection.GetSelectedBoxes())
            {
                if (box is Layout.SpanLayoutBox)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Hides the image toolbar first so only one mini toolbar is visible, then shows the
        /// selection toolbar at opacity 0 and immediately applies the distance-based opacity for
        /// the current pointer.
        /// </summary>
        private void ShowSemitransparentSelectionMiniToolBar(Windows.Point position)
        {
            if (this.IsDocumentSelectionValidToShowToolBar())
            {
                this.HideImageMiniToolBar();
                this.alterOpacityOnMouseMove = true;

                this.ShowTransparentSelectionMiniToolBar(position, true);
                this.SetOpacityOrHide(position, this.selectionMiniToolBarLocation);
            }
        }

        private void ShowImageMiniToolBar(Inline inline)
        {
            if (this.radRichTextBox.IsImageMiniToolBarEnabled && this.radRichTextBox.ImageMiniToolBar != null)
            {
                ImageInline imageInline;
                Windows.Point viewPoint;
                // An inline image is positioned from a document position at the start of its first
                // layout box; a floating image has no flow position and goes through
                // TryGetViewPoint.
                if (inline is ImageInline)
                {
                    imageInline = inline as ImageInline;
                    var docPos = new DocumentPosition(this.radRichTextBox.Document);
                    docPos.MoveToInline((Layout.InlineLayoutBox)imageInline.FirstLayoutBox, 0);

                    viewPoint = this.radRichTextBox.ActiveEditorPresenter.GetViewPointFromDocumentPosition(docPos);
                }
                else if (inline is FloatingImageBlock)
                {
                    FloatingImageBlock floatingImageBlock = inline as FloatingImageBlock;
                    imageInline = floatingImageBlock.ImageInline;
                    if (!this.TryGetViewPoint(floatingImageBlock, out viewPoint))
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                Windows.Point newViewPoint = viewPoint;
                // Places the toolbar to the right of the image: scaled image width plus 8 pixels.
                // Example: width 100 at scale 1.5 moves it 158 pixels right.
                newViewPoint.X += imageInline.FirstLayoutBox.ControlBoundingRectangle.Width * this.radRichTextBox.ScaleFactor.Width + ImageMiniToobarXOffset;

                this.radRichTextBox.SynchronizeTheme(this.radRichTextBox.ImageMiniToolBar);
                this.radRichTextBox.ImageMiniToolBar.Show(newViewPoint, imageInline, this.radRichTextBox.ReplaceCurrentImage, this.radRichTextBox);
                this.isImageMiniToolBarShown = true;
            }
        }

        /// <summary>
        /// Walks up from the floating image's layout box to its section box, takes the image's
        /// offset inside that section, scales it, then adds the section's bounds in the view.
        /// Example: image at (120,80), section at (20,30), scale 2 gives (200,100) plus the section
        /// offset. Fails when no section ancestor exists.
        /// </summary>
        private bool TryGetViewPoint(FloatingImageBlock floatingImage, out Windows.Point viewPoint)
        {
            viewPoint = new Windows.Point();
            Layout.LayoutBox sectionLayoutBox = floatingImage.FirstLayoutBox;
            while (sectionLayoutBox != null && !(sectionLayoutBox is Layout.SectionLayoutBox))
            {
                sectionLayoutBox = sectionLayoutBox.Parent;
            }

            if (sectionLayoutBox == null)
            {
                return false;
            }

            var sectionContentRect = sectionLayoutBox.ControlBoundingRectangle;
            RectangleF imageRect = floatingImage.ImageInline.FirstLayoutBox.ControlBoundingRectangle;
            viewPoint = new Windows.Point(imageRect.X - sectionContentRect.X, imageRect.Top - sectionContentRect.Y);
            viewPoint.X = viewPoint.X * this.radRichTextBox.ScaleFactor.Width;
            viewPoint.Y = viewPoint.Y * this.radRichTextBox.ScaleFactor.Height;

            var currentSectionBoundsInView = this.radRichTextBox.ActiveEditorPresenter.GetCurrentSectionBoundsInView();
            viewPoint.X += currentSectionBoundsInView.X;
            viewPoint.Y += currentSectionBoundsInView.Y;

            return true;
        }

        private void ShowTransparentSelectionMiniToolBar(Windows.Point mousePosition, bool applyHorizontalOffset)
        {
            if (this.radRichTextBox.IsSelectionMiniToolBarEnabled && this.radRichTextBox.SelectionMiniToolBar != null)
            {
                this.selectionMiniToolBarLocation = new Windows.Point();
                if (applyHorizontalOffset)
                {
                    this.selectionMiniToolBarLocation.X = mousePosition.X + SelectionMiniToobarXOffset;
                }
                else
                {
                    this.selectionMiniToolBarLocation.X = mousePosition.X;
                }

                // The toolbar's bottom sits 16 pixels above the pointer. Example: pointer Y 200
                // and height 30 give Y 154.
                this.selectionMiniToolBarLocation.Y = mousePosition.Y + SelectionMiniToobarYOffset - this.radRichTextBox.SelectionMiniToolBar.Height;
                this.selectionMiniToolBarLocation = this.AdjustLocationToFitPlugin(this.selectionMiniToolBarLocation);

                // Opacity is reset to 0 before showing so the toolbar never appears at a previous
                // opacity; callers set the final opacity right after.
                this.radRichTextBox.SelectionMiniToolBar.SetOpacity(0);
                this.radRichTextBox.SelectionMiniToolBar.Show(this.selectionMiniToolBarLocation, this.radRichTextBox);

                this.isSelectionMiniToobarShown = true;
            }
        }

        private void SetOpacityOrHide(Windows.Point mousePosition, Windows.Point miniToolBarPosition)
        {
            if (this.radRichTextBox.SelectionMiniToolBar != null)
            {
                Windows.Rect rect = this.GetMiniToolBarRect(miniToolBarPosition);

                bool isHorizontal;
                double distance = MiniToolBarManager.GetDistanceToRect(mousePosition, rect, out isHorizontal);

                // The hide threshold depends on the axis of the measured gap, allowing more slack
                // sideways than above or below.
                if ((isHorizontal && distance > HorizontalDistanceToHide) || (!isHorizontal && distance > VerticalDistanceToHide))
                {
                    this.HideMiniToolBars();
                    return;
                }

                double opacity;
                if (distance > 0)
                {
                    // Opacity falls as the pointer moves away and reaches 0 at 18 pixels or more.
                    // Example: distance 9 gives 9/9 = 1, distance 12 gives 6/12 = 0.5.
                    opacity = Math.Max(0, DistanceToBecomeFullyTransparent - distance) / distance;
                }
                else
                {
                    opacity = 1;
                }

                this.SetSelectionMiniToolBarOpacity(opacity);
            }
        }

        private Windows.Rect GetMiniToolBarRect(Windows.Point miniToolBarPosition)
        {
            Windows.Rect rect = new Windows.Rect(
                miniToolBarPosition.X,
                miniToolBarPosition.Y,
                this.radRichTextBox.SelectionMiniToolBar.Width,
                this.radRichTextBox.SelectionMiniToolBar.Height);

            return rect;
        }

        /// <summary>
        /// Clears both toolbars; used for wheel, button-down, right-click, key-down and unload
        /// events as well as when the pointer moves too far away.
        /// </summary>
        public void HideMiniToolBars()
        {
            this.HideSelectionMiniToolBar();
            this.HideImageMiniToolBar();
        }

        public void HideImageMiniToolBar()
        {
            if (this.isImageMiniToolBarShown && this.radRichTextBox.ImageMiniToolBar != null)
            {
                this.radRichTextBox.ImageMiniToolBar.Hide();
                this.isImageMiniToolBarShown = false;
            }
        }

        public void HideSelectionMiniToolBar()
        {
            if (this.isSelectionMiniToobarShown && this.radRichTextBox.SelectionMiniToolBar != null)
            {
                this.radRichTextBox.SelectionMiniToolBar.Hide();
                this.isSelectionMiniToobarShown = false;
            }
        }

        #endregion
    }
}
