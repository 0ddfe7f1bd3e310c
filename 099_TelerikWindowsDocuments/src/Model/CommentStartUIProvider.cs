using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Annotations;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Creates the UI of a comment's start: the opening bracket before the commented text. The balloon and its
    /// connector belong to the comment's end (<see cref="CommentEndUIProvider"/>).
    /// </summary>
    public class CommentStartUIProvider : CommentUIProviderBase
    {
        private static CommentStartUIProvider instance = new CommentStartUIProvider();

        public static CommentUIProviderBase Instance
        {
            get
            {
                return CommentStartUIProvider.instance;
            }
        }

        public override IEnumerable<FrameworkElement> CreateUIElements(IUILayerContainer pagePresenter, AnnotationMarkerLayoutBox markerBox, ObjectPool pool, RectangleF viewPort)
        {
            if (pool != null)
            {
                yield return this.GetBorderBracket(markerBox);
            }
        }

        public override void UpdateUIElement(IUILayerContainer pagePresenter, CommentsPaneLayout layout, FrameworkElement element, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, PointF viewOffset)
        {
            CommentRangeStart commentRangeStart = (CommentRangeStart)annotationMarkerBox.AssociatedAnnotationMarker;
            CommentRangeEnd commentRangeEnd = (CommentRangeEnd)commentRangeStart.End;
            CommentAppearanceSettings settings = commentRangeEnd.Comment.InitializeCommentSettingsFromPresenter(pagePresenter.Owner);

            Polyline bracket = (Polyline)element;
            bracket.Stroke = settings.BorderBrush;

            // As tall as the line minus 4, with 2-pixel hooks pointing right, into the commented text.
            Point start = new Point(0, 2);
            Point end = new Point(start.X, start.Y + annotationMarkerBox.LineInfo.Height - 4);
            bracket.Points.Clear();
            bracket.Points.Add(new Point(start.X + 2, start.Y - 2));
            bracket.Points.Add(start);
            bracket.Points.Add(end);
            bracket.Points.Add(new Point(end.X + 2, end.Y + 2));
        }

        public override void ArrangeUIElement(IUILayerContainer pagePresenter, CommentsPaneLayout layout, FrameworkElement element, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, PointF viewOffset)
        {
            Rect markerRectangle = annotationMarkerBox.ControlBoundingRectangle.ToRect();
            float lineY = DocumentPositionLocationHelper.GetLineY(annotationMarkerBox);
            Canvas.SetTop(element, lineY - viewOffset.Y);
            Canvas.SetLeft(element, markerRectangle.Left - viewOffset.X);
        }

        public override bool HasVisibleElements(CommentsPaneLayout layout, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, RectangleF viewPort, PointF viewOffset)
        {
            return true;
        }
    }
}
