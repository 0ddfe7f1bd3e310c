/*
 * Keeps a pool of ContentPresenter visuals that show label models through a shared DataTemplate,
 * each placed on the canvas at its model's layout slot. It also measures single labels on demand
 * by reusing the pooled presenter at the label's index. Template changes are pushed onto all
 * existing presenters at once.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Charting;

    internal class ContentPresenterRenderer : VisualsRenderer<ContentPresenter, ILabelModel3D>
    {
        DataTemplate template;

        public ContentPresenterRenderer()
            : base()
        {
        }

        internal DataTemplate Template
        {
            get
            {
                return this.template;
            }
            set
            {
                if (this.template != value)
                {
                    this.template = value;
                    this.OnTemplateChanged();
                }
            }
        }

        internal RadSize Measure(ILabelModel3D label)
        {
            // Measuring uses, and if needed creates, the pooled visual at this label's index. It
            // therefore needs RenderSurface to be set, and it leaves that visual visible on the
            // surface.
            var p = this.GetOrCreateVisual(label.Index);
            UpdateContentAndTemplate(p, this.template, label.Content);
            // Measuring first against a different constraint stops WPF from skipping the second
            // measure as unchanged, so the desired size reflects the current content and template.
            p.Measure(Size.Empty);
            p.Measure(PresenterBase.InfinitySize);

            RadSize result = new RadSize(p.DesiredSize.Width, p.DesiredSize.Height);

            return result;
        }

        protected override void UpdateVisual(ContentPresenter visual, ILabelModel3D model, int index)
        {
            base.UpdateVisual(visual, model, index);

            // A null model clears both content and template and skips positioning.
            if (model == null)
            {
                UpdateContentAndTemplate(visual, null, null);
                return;
            }

            UpdateContentAndTemplate(visual, this.template, model.Content);
            VisualsRendererHelper.UpdateLayouSlot(visual, model.LayoutSlot);
        }

        private static void UpdateContentAndTemplate(ContentPresenter visual, DataTemplate dataTemplate, object content)
        {
            // Values are assigned only when they differ, so reused presenters are not updated
            // without need.
            if (visual.Content != content)
            {
                visual.Content = content;
            }

            if (visual.ContentTemplate != dataTemplate)
            {
                visual.ContentTemplate = dataTemplate;
            }
        }

        private void OnTemplateChanged()
        {
            foreach (var contentPresenter in this.visuals)
            {
                if (this.template != null)
                {
                    contentPresenter.ContentTemplate = this.template;
                }
                else
                {
                    // With no template, the local value is cleared rather than set to null.
                    contentPresenter.ClearValue(ContentPresenter.ContentTemplateProperty);
                }
            }
        }
    }
}
