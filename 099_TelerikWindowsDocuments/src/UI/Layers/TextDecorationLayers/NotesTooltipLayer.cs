/*
 * Transparent, pooled rectangles are laid over the spans of visible note markers so the markers
 * can be hovered and clicked. Rectangles over note range starts show the note body exported as
 * plain text in a tooltip and carry the note in Tag. A double-click on one selects the note and
 * scrolls to it. Rectangles over note reference mark starts forward every mouse down to the owner.
 * The last update context is kept for these handlers. ResetPooledElementProperties strips the
 * handlers, tag, cursor and tooltip, so a recycled rectangle keeps nothing from its previous use.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    public class NotesTooltipLayer : PooledDecorationUILayerBase
    {
        private readonly TxtFormatProvider txtProvider;
        private UILayerUpdateContext lastContext;

        public override string Name
        {
            get
            {
                return DefaultUILayers.NotesTooltipLayer;
            }
        }

        public NotesTooltipLayer(ObjectPool pool)
            : base(pool)
        {
            this.txtProvider = new TxtFormatProvider();
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            this.lastContext = context;

            // The loop runs over visible marker boxes, but rectangles are drawn over every layout
            // box of the marker's associated span.
            foreach (AnnotationMarkerLayoutBox annotationMarkerLayoutBox in context.GetVisibleLayoutBoxes<AnnotationMarkerLayoutBox>())
            {
                NoteRangeStartBase noteRangeStart = annotationMarkerLayoutBox.AssociatedDocumentElement as NoteRangeStartBase;
                if (noteRangeStart != null)
                {
                    foreach (LayoutBox spanBox in noteRangeStart.AssociadedSpan.GetAssociatedLayoutBoxes())
                    {
                        this.DrawNoteSpanBoxRectangle(spanBox, noteRangeStart.Note);
                    }
                }
                else
                {
                    NoteReferenceMarkStart noteReferenceMarkStart = annotationMarkerLayoutBox.AssociatedDocumentElement as NoteReferenceMarkStart;
                    if (noteReferenceMarkStart != null)
                    {
                        foreach (LayoutBox spanBox in noteReferenceMarkStart.AssociadedSpan.GetAssociatedLayoutBoxes())
                        {
                            this.DrawNoteReferenceMarkSpanBoxRectangle(spanBox);
                        }
                    }
                }
            }
        }

        private void DrawNoteReferenceMarkSpanBoxRectangle(LayoutBox spanBox)
        {
            var rectangle = CreateRectangle(spanBox);

            rectangle.Cursor = Cursors.Hand;

            Mouse.AddMouseDownHandler(rectangle, this.OnNoteNoteReferenceMarkBoxMouseDown);

            this.AddPooledDecorationElement(rectangle);
        }

        private void DrawNoteSpanBoxRectangle(LayoutBox spanBox, Note note)
        {
            var rectangle = CreateRectangle(spanBox);

            rectangle.Cursor = Cursors.Hand;
            if (note.Body != null)
            {
                // The note body is exported through the plain-text provider, so the tooltip shows
                // text only.
                string toolTip = this.txtProvider.Export(note.Body);
                ToolTipService.SetToolTip(rectangle, UIHelper.WrapToolTipMessage(toolTip));
            }
            rectangle.Tag = note;

            Mouse.AddMouseDownHandler(rectangle, this.OnNoteBoxMouseDown);

            this.AddPooledDecorationElement(rectangle);
        }

        private Rectangle CreateRectangle(LayoutBox spanBox)
        {
            Rectangle rectangle = this.GetElementFromPool<Rectangle>();
            var rectangleF = spanBox.ControlBoundingRectangle;
            rectangle.Width = rectangleF.Width;
            rectangle.Height = rectangleF.Height;
            Canvas.SetLeft(rectangle, rectangleF.X);
            Canvas.SetTop(rectangle, rectangleF.Y);
            // A Transparent fill, unlike no fill, lets the rectangle receive mouse hits while
            // staying invisible.
            rectangle.Fill = new SolidColorBrush(Colors.Transparent);
            return rectangle;
        }

        private void OnNoteNoteReferenceMarkBoxMouseDown(object sender, MouseButtonEventArgs args)
        {
            // Every mouse down is forwarded, with no click-count check.
            this.lastContext.Presenter.Owner.CallOnNoteReferenceClicked(args);
        }

        private void OnNoteBoxMouseDown(object sender, MouseButtonEventArgs args)
        {
            Rectangle rectangle = (Rectangle)sender;
            // Only double clicks act, so a single click is left unhandled.
            if (args.ClickCount > 1 && rectangle != null && this.lastContext != null)
            {
                Note note = rectangle.Tag as Note;
                if (note != null)
                {
                    IDocumentEditorPresenterContainer container = this.lastContext.Presenter.Owner;
                    container.SelectedNote = note;
                    container.ScrollToNote(note);

                    // The editor layout is refreshed after the note selection changes, and the
                    // event is marked handled.
                    container.UpdateEditorLayout();

                    args.Handled = true;
                }
            }
        }

        protected override void ResetPooledElementProperties(object element)
        {
            Rectangle rectangle = (Rectangle)element;

            // Both handlers are removed because a pooled rectangle may have served either kind of
            // marker.
            Mouse.RemoveMouseDownHandler(rectangle, this.OnNoteBoxMouseDown);
            Mouse.RemoveMouseDownHandler(rectangle, this.OnNoteNoteReferenceMarkBoxMouseDown);

            rectangle.ClearValue(FrameworkElement.TagProperty);
            rectangle.ClearValue(FrameworkElement.CursorProperty);
            ToolTipService.SetToolTip(rectangle, null);
        }
    }
}
