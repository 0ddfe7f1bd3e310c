/*
 * Shows each cell label as a ContentPresenter whose content is the cell's data point and whose
 * template comes from the label model, sized and placed to fill the cell's layout slot.
 */
namespace Telerik.Windows.Controls.HeatMap
{
    using System.Windows;
    using System.Windows.Controls;

    internal class ContentPresenterRenderer : VisualsRenderer<ContentPresenter, HeatMapCellLabelModel>
    {
        public ContentPresenterRenderer(Canvas renderSurface) : base(renderSurface)
        {
        }

        protected override void UpdateVisual(ContentPresenter visual, HeatMapCellLabelModel model, int modelIndex)
        {
            if (model == null)
            {
                // A null model blanks the presenter but leaves its position and size unchanged.
                UpdateContentAndTemplate(visual, null, null);
            }
            else
            {
                UpdateContentAndTemplate(visual, model.DataPoint, model.Template);

                VisualsRendererHelper.UpdateLayouSlot(visual, model.LayoutSlot.X, model.LayoutSlot.Y);
                
                visual.Width = model.LayoutSlot.Width;
                visual.Height = model.LayoutSlot.Height;
            }
        }

        private static void UpdateContentAndTemplate(ContentPresenter visual, object content, DataTemplate dataTemplate)
        {
            // Assigns only on change, so an unchanged reused presenter is left untouched.
            if (visual.Content != content)
            {
                visual.Content = content;
            }

            if (visual.ContentTemplate != dataTemplate)
            {
                visual.ContentTemplate = dataTemplate;
            }
        }
    }
}
