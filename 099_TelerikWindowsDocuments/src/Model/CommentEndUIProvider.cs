/*
 * Builds the comments-pane UI for the end marker of a comment range: a bracket polyline beside the
 * commented text, a polyline leading from that text to the balloon, and a pooled CommentBalloon
 * that edits the comment body. CreateUIElements produces the three elements, UpdateUIElement sets
 * their stroke, points and size, and ArrangeUIElement places them on the canvas. The line
 * polylines anchor on the layout box just before the end marker, and GetBoxRectangle places the
 * balloon from the CommentsPaneLayout measured for the section. Each balloon gets its own
 * BalloonFocusContext, stored in its Tag, which ties keyboard focus to the owner's selected
 * comment and active editor; ElementRemovingFromUI detaches it again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Annotations;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Creates UI for a document comment.
    /// </summary>
    public class CommentEndUIProvider : CommentUIProviderBase
    {
        /// <summary>
        /// Per-balloon event target holding the page presenter and balloon, so the shared provider
        /// instance keeps no focus state of its own.
        /// </summary>
        class BalloonFocusContext
        {
            private IUILayerContainer presenter;
            private CommentBalloon balloon;

            public BalloonFocusContext(IUILayerContainer presenter, CommentBalloon balloon)
            {
                this.presenter = presenter;
                this.balloon = balloon;
            }

            /// <summary>
            /// Focus entering the balloon selects its comment and sets HasReceivedFocus; the
            /// comment's rich text box becomes the active editor only once the template has
            /// supplied it.
            /// </summary>
            public void Balloon_GotFocus(object sender, RoutedEventArgs e)
            {
                IDocumentEditorPresenterContainer container = this.presenter.Owner;
                container.SelectedComment = this.balloon.Comment;
                this.balloon.HasReceivedFocus = true;

                if (this.balloon.CommentRichTextBox != null)
                {
                    container.SetActiveDocumentEditor(this.balloon.CommentRichTextBox, DocumentEditorType.Comment);
                }

                container.UpdateEditorLayout();
            }

            /// <summary>
            /// HasReceivedFocus is cleared on every focus loss, but the selection is dropped only
            /// under the condition below.
            /// </summary>
            public void Balloon_LostFocus(object sender, RoutedEventArgs e)
            {
                this.balloon.HasReceivedFocus = false;
                IDocumentEditorPresenterContainer container = this.presenter.Owner;
                UIElement containerElement = container as UIElement;
                // Deselects only when this balloon's comment is still the selected one and
                // keyboard focus is still somewhere inside the container, so focus moved elsewhere
                // in the editor clears the comment's body selection and hands editing back to the
                // main document.
                if (container.SelectedComment == this.balloon.Comment && containerElement != null && containerElement.IsKeyboardFocusWithin)
                {
                    container.SelectedComment.Body.Selection.Clear();
                    container.SelectedComment = null;
                    container.SetActiveDocumentEditor(null, DocumentEditorType.MainDocument);
                    container.UpdateEditorLayout();
                }
            }

            /// <summary>
            /// An empty BeginStructureChange/EndStructureChange(true) pair on the owner's document,
            /// run whenever the comment body's presentation changes.
            /// </summary>
            public void Comment_PresentationChanged(object sender, EventArgs e)
            {
                this.presenter.Owner.Document.BeginStructureChange();
                this.presenter.Owner.Document.EndStructureChange(true);
            }
        }

        /// <summary>
        /// Tag that tells the connection polyline apart from the bracket polyline; both are
        /// Polylines, and the update and arrange code branch on this tag.
        /// </summary>
        private const string CONNECTION_MARKER = "con";
        /// <summary>
        /// Single shared provider; per-balloon state lives in BalloonFocusContext objects rather
        /// than in fields here.
        /// </summary>
        private static CommentEndUIProvider instance = new CommentEndUIProvider();

        public static CommentUIProviderBase Instance
        {
            get
            {
                return CommentEndUIProvider.instance;
            }
        }

        /// <summary>
        /// Iterator, so nothing runs until the caller enumerates it; elements come in the order
        /// bracket, connection line, balloon, and a null pool yields none of them.
        /// </summary>
        public override IEnumerable<FrameworkElement> CreateUIElements(IUILayerContainer pagePresenter, AnnotationMarkerLayoutBox markerBox, ObjectPool pool, RectangleF viewPort)
        {
            if (pool != null)
            {
                CommentRangeEnd commentRangeEnd = (CommentRangeEnd)markerBox.AssociatedAnnotationMarker;

                FrameworkElement borderBracket = this.GetBorderBracket(markerBox);
                yield return borderBracket;

                Polyline connectionElement = this.CreateBaloonConnectionUI();
                yield return connectionElement;

                // The balloon comes from the pool, so it is reset here (HasReceivedFocus,
                // handlers, Tag, binding) and ElementRemovingFromUI undoes the same steps.
                CommentBalloon commentBalloon = pool.CreateObject<CommentBalloon>();
                commentBalloon.Comment = commentRangeEnd.Comment;

                BalloonFocusContext focusContext = new BalloonFocusContext(pagePresenter, commentBalloon);

                commentBalloon.HasReceivedFocus = false;
                commentBalloon.GotFocus += focusContext.Balloon_GotFocus;
                commentBalloon.LostFocus += focusContext.Balloon_LostFocus;

                // The context is kept in Tag because ElementRemovingFromUI needs the same delegate
                // targets to unsubscribe these three handlers.
                commentBalloon.Comment.Body.PresentationChanged += focusContext.Comment_PresentationChanged;
                commentBalloon.Tag = focusContext;

                // Keeps the balloon's IsReadOnly in step with the owner's IsReadOnly through a
                // binding, which ElementRemovingFromUI clears with ClearValue.
                var binding = new Binding("IsReadOnly");
                binding.Source = pagePresenter.Owner;
                commentBalloon.SetBinding(CommentBalloon.IsReadOnlyProperty, binding);

                yield return commentBalloon;
            }
        }

        /// <summary>
        /// Only balloons need cleanup; polylines pass through untouched, and a balloon without a
        /// context in Tag still has its flag and binding reset.
        /// </summary>
        public override void ElementRemovingFromUI(FrameworkElement element)
        {
            CommentBalloon commentBalloon = element as CommentBalloon;

            if (commentBalloon != null)
            {
                BalloonFocusContext focusContext = commentBalloon.Tag as BalloonFocusContext;

                if (focusContext != null)
                {
                    commentBalloon.GotFocus -= focusContext.Balloon_GotFocus;
                    commentBalloon.LostFocus -= focusContext.Balloon_LostFocus;

                    commentBalloon.Comment.Body.PresentationChanged -= focusContext.Comment_PresentationChanged;
                    commentBalloon.Tag = null;
                }

                commentBalloon.HasReceivedFocus = false;
                commentBalloon.ClearValue(CommentBalloon.IsReadOnlyProperty);
            }
        }
        /// <summary>
        /// The red stroke is a starting value only; UpdateUIElement replaces it with the comment's
        /// border brush.
        /// </summary>
        private Polyline CreateBaloonConnectionUI()
        {
            Polyline baloonConnection = new Polyline();
            Panel.SetZIndex(baloonConnection, 5);
            baloonConnection.Stroke = new SolidColorBrush(Colors.Red);
            baloonConnection.Tag = CONNECTION_MARKER;
            return baloonConnection;
        }

        /// <summary>
        /// Dispatches on element kind: polylines get stroke and points relative to the position
        /// ArrangeUIElement gives them, while the balloon gets colors, size and possibly focus.
        /// </summary>
        public override void UpdateUIElement(IUILayerContainer pagePresenter, CommentsPaneLayout layout, FrameworkElement element, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, PointF viewOffset)
        {
            CommentRangeEnd commentRangeEnd = (CommentRangeEnd)annotationMarkerBox.AssociatedAnnotationMarker;

            CommentAppearanceSettings settings = commentRangeEnd.Comment.InitializeCommentSettingsFromPresenter(pagePresenter.Owner);

            bool isBalloon = element is CommentBalloon;
            if (!isBalloon)
            {
                Polyline connection = element as Polyline;
                InlineLayoutBox lineBox = annotationMarkerBox;

                // Both polylines anchor on the layout box just before the end marker, whose
                // bounding rectangle gives the bottom-right corner of the commented text.
                lineBox = (InlineLayoutBox)annotationMarkerBox.GetPreviousSiblingForDocumentElement();
                Rect annotationMarkerBoundingRectangle = lineBox.ControlBoundingRectangle.ToRect();

                connection.Stroke = settings.BorderBrush;

                string tag = connection.Tag as string;
                if (tag == CONNECTION_MARKER)
                {
                    Rect boxRectangle;
                    // Without a measured layout element for this marker, the connection keeps its
                    // cleared-or-previous points and the method exits.
                    if (!GetBoxRectangle(sectionBox, layout, annotationMarkerBox, viewOffset, out boxRectangle))
                    {
                        return;
                    }

                    // Same origin ArrangeUIElement uses for the canvas position, so the points
                    // below are offsets from the polyline's own top-left.
                    double top = annotationMarkerBoundingRectangle.Bottom - viewOffset.Y + 2;
                    double left = annotationMarkerBoundingRectangle.Right - viewOffset.X - 2;

                    connection.Points.Clear();

                    // The selected comment's connection is drawn solid at thickness 2; every other
                    // one is dashed 3-on-3 at thickness 1.
                    if (commentRangeEnd.Comment == pagePresenter.Owner.SelectedComment)
                    {
                        connection.StrokeThickness = 2;
                        connection.StrokeDashArray = default(DoubleCollection);
                    }
                    else
                    {
                        connection.StrokeThickness = 1;
                        connection.StrokeDashArray = new DoubleCollection { 3, 3 };
                    }

                    Point start = new Point();
                    // Runs horizontally from the text to 30 units short of the balloon, then
                    // slants to 8 units below the balloon top; e.g. left 100, top 50, balloon at
                    // (400, 40) gives points (0,0), (270,0), (300,-2).
                    Point middle = new Point(boxRectangle.Left - 30 - left, 0);
                    Point end = new Point(boxRectangle.Left - left, boxRectangle.Top + 8 - top);

                    connection.Points.Add(start);
                    connection.Points.Add(middle);
                    connection.Points.Add(end);
                }
                else
                {
                    // Bracket shape for a line of height H: (0,0), (2,2), (2,H-2), (0,H); with H =
                    // 20 that is (0,0), (2,2), (2,18), (0,20).
                    Point start = new Point(2, 2);
                    Point previousStart = new Point(start.X, start.Y + lineBox.LineInfo.Height - 4);
                    connection.Points.Clear();
                    connection.Points.Add(new Point(start.X - 2, start.Y - 2));
                    connection.Points.Add(start);
                    connection.Points.Add(previousStart);
                    connection.Points.Add(new Point(previousStart.X - 2, previousStart.Y + 2));
                }
            }
            else
            {
                Rect boxRectangle;
                if (!GetBoxRectangle(sectionBox, layout, annotationMarkerBox, viewOffset, out boxRectangle))
                {
                    return;
                }

                CommentBalloon commentBalloon = (CommentBalloon)element;

                if (commentRangeEnd.Comment == pagePresenter.Owner.SelectedComment)
                {
                    // Requests focus for the selected comment's balloon only while it neither
                    // holds keyboard focus nor has already received it, so repeated updates do not
                    // keep calling Focus.
                    if (!commentBalloon.IsKeyboardFocusWithin && !commentBalloon.HasReceivedFocus)
                    {
                        commentBalloon.FocusComment();
                    }
                }

                commentBalloon.Background = settings.BackgroundBrush;
                commentBalloon.BorderBrush = settings.BorderBrush;
                // Size comes from the CommentLayoutElement measured by CommentsPaneLayout, so a
                // height shrunk there is applied here.
                element.Width = boxRectangle.Width;
                element.Height = boxRectangle.Height;
            }
        }

        /// <summary>
        /// Places each element on the canvas; the connection sits at the bottom-right of the anchor
        /// box shifted by (-2, +2), the bracket at the anchor line's Y, and the balloon at its box
        /// rectangle.
        /// </summary>
        public override void ArrangeUIElement(IUILayerContainer pagePresenter, CommentsPaneLayout layout, FrameworkElement element, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, PointF viewOffset)
        {
            bool isBalloon = element is CommentBalloon;
            if (!isBalloon)
            {
                Polyline connection = element as Polyline;
                InlineLayoutBox lineBox = annotationMarkerBox;

                lineBox = (InlineLayoutBox)annotationMarkerBox.GetPreviousSiblingForDocumentElement();
                Rect markerRectangle = lineBox.ControlBoundingRectangle.ToRect();

                string tag = connection.Tag as string;
                if (tag == CONNECTION_MARKER)
                {
                    Rect boxRectangle;
                    // Positioning of the connection is skipped entirely when no layout element
                    // exists for the marker, matching the early exit in UpdateUIElement.
                    if (!GetBoxRectangle(sectionBox, layout, annotationMarkerBox, viewOffset, out boxRectangle))
                    {
                        return;
                    }

                    double top = markerRectangle.Bottom - viewOffset.Y + 2;
                    double left = markerRectangle.Right - viewOffset.X - 2;

                    Canvas.SetTop(element, top);
                    Canvas.SetLeft(element, left);
                }
                else
                {
                    // The bracket starts at the top of the line holding the anchor box, converted
                    // to view coordinates by subtracting the vertical offset.
                    float lineY = DocumentPositionLocationHelper.GetLineY(lineBox);
                    Canvas.SetTop(element, lineY - viewOffset.Y);
                    Canvas.SetLeft(element, markerRectangle.Right - viewOffset.X - 2);
                }
            }
            else
            {
                Rect boxRectangle;
                if (!GetBoxRectangle(sectionBox, layout, annotationMarkerBox, viewOffset, out boxRectangle))
                {
                    return;
                }

                Canvas.SetTop(element, boxRectangle.Top);
                Canvas.SetLeft(element, boxRectangle.Left);
            }
        }

        /// <summary>
        /// Converts a marker's measured layout into a view-space rectangle; returns false, with
        /// Rect.Empty, when the pane layout holds no element for the marker.
        /// </summary>
        private static bool GetBoxRectangle(SectionLayoutBox sectionBox, CommentsPaneLayout layout, AnnotationMarkerLayoutBox box, PointF viewOffset, out Rect boxRectangle)
        {
            double pageMarginRight = 0;

            boxRectangle = Rect.Empty;

            DocumentLayoutMode layoutMode = sectionBox.AssociatedSection.GetRootDocument().LayoutMode;

            if (layoutMode == DocumentLayoutMode.Paged)
            {
                // In paged layout the balloon column starts inside the page's right margin; in
                // other modes the margin term stays 0.
                pageMarginRight = sectionBox.AssociatedSection.PageMargin.Right;
            }

            CommentLayoutElement ele = layout.CommentLayoutElements[box];
            if (ele == null)
            {
                return false;
            }

            // E.g. section right edge 800, offset X 0, right margin 96 in paged mode: left = 800 -
            // 96 + 30 = 734; top adds the element's DesiredY to the top of the section's first
            // slice.
            double left = sectionBox.ControlBoundingRectangle.Right - viewOffset.X - pageMarginRight + CommentsPaneLayout.COMMENT_BALLOON_LEFT_MARGIN;
            double top = sectionBox.GetSectionSlicesHeadBox().ControlBoundingRectangle.Top + ele.DesiredY - viewOffset.Y;

            boxRectangle = new Rect
                (
                    left,
                    top,
                    ele.DesiredSize.Width,
                    ele.DesiredSize.Height
                );

            return true;
        }

        /// <summary>
        /// Always reports visible elements, overriding the base default of false.
        /// </summary>
        public override bool HasVisibleElements(CommentsPaneLayout layout, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, RectangleF viewPort, PointF viewOffset)
        {
            return true;
        }
    }
}
