/*
 * Abstract base for providers that build, update and arrange the comments-pane UI for an
 * annotation marker box, with an attached property that lets each UI element carry the marker box
 * it was made for. Subclasses create elements in CreateUIElements, restyle them in UpdateUIElement
 * and position them in ArrangeUIElement, and may override HasVisibleElements and
 * ElementRemovingFromUI, which by default report nothing visible and do nothing.
 */
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Annotations;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;

namespace Telerik.Windows.Documents.Model
{
    public abstract class CommentUIProviderBase : DependencyObject
    {
        /// <summary>
        /// Attached property holding the AnnotationMarkerLayoutBox that a UI element was created
        /// for; it defaults to null.
        /// </summary>
        internal static readonly DependencyProperty AssociatedLayoutBoxProperty = DependencyProperty.RegisterAttached("AssociatedLayoutBox", typeof(AnnotationMarkerLayoutBox), typeof(CommentUIProviderBase), new PropertyMetadata(null));

        public abstract IEnumerable<FrameworkElement> CreateUIElements(IUILayerContainer pagePresenter, AnnotationMarkerLayoutBox box, ObjectPool pool, RectangleF viewPort);

        public abstract void ArrangeUIElement(IUILayerContainer pagePresenter, CommentsPaneLayout layout, FrameworkElement element, AnnotationMarkerLayoutBox box, SectionLayoutBox sectionBox, PointF pointF);

        public abstract void UpdateUIElement(IUILayerContainer uiLayerContainer, CommentsPaneLayout commentPaneLayout, FrameworkElement element, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, PointF pointF);

        /// <summary>
        /// Set with AssociateUIElementWithBox, cleared back to null by UnassociateUIElementWithBox,
        /// and read by GetAssociatedLayoutBox, which returns null for an element never associated.
        /// </summary>
        internal void AssociateUIElementWithBox(FrameworkElement element, AnnotationMarkerLayoutBox box)
        {
            element.SetValue(CommentUIProviderBase.AssociatedLayoutBoxProperty, box);
        }

        internal void UnassociateUIElementWithBox(FrameworkElement element)
        {
            element.SetValue(CommentUIProviderBase.AssociatedLayoutBoxProperty, null);
        }

        internal static AnnotationMarkerLayoutBox GetAssociatedLayoutBox(FrameworkElement element)
        {
            return (AnnotationMarkerLayoutBox)element.GetValue(CommentUIProviderBase.AssociatedLayoutBoxProperty);
        }

        /// <summary>
        /// Creates the red polyline used as the border bracket of a comment.
        /// </summary>
        protected FrameworkElement GetBorderBracket(AnnotationMarkerLayoutBox marker)
        {
            Color borderColor = Colors.Red;
            Polyline borderBracket = new Polyline();
            // Z-index 5 is the same value CommentEndUIProvider gives its connection line; the
            // polyline has no points yet, so it draws nothing until a provider fills them in.
            Panel.SetZIndex(borderBracket, 5);
            borderBracket.Stroke = new SolidColorBrush(borderColor);
            borderBracket.StrokeThickness = 1;

            return borderBracket;
        }

        /// <summary>
        /// Determines whether UI elements should be created for the comment marker in the comments pane.
        /// </summary>
        public virtual bool HasVisibleElements(CommentsPaneLayout layout, AnnotationMarkerLayoutBox annotationMarkerBox, SectionLayoutBox sectionBox, RectangleF viewPort, PointF viewOffset)
        {
            return false;
        }

        /// <summary>
        /// Called for an element leaving the UI, so a provider can detach handlers and bindings it
        /// attached; the base has nothing to undo.
        /// </summary>
        public virtual void ElementRemovingFromUI(FrameworkElement element)
        {
        }
    }
}
