/*
 * Supplies the one visual element for a section layout box in a layer. In paged layout that
 * element is a pooled Page, and in any other layout it is a pooled WebLayoutUI. GetUIElements
 * creates the element lazily and records the update context. ReleaseElements later uses that
 * context to return the element to the pool, so it relies on an earlier enumeration. Paged
 * elements are sized from the page presenter in UpdateUI, and other presenters size them in
 * Arrange.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    public class PageUIProvider : IUIProvider
    {
        public RectangleF BoundingRectangle
        {
            get { return this.SectionBox.ControlBoundingRectangle; }
        }

        public IUILayer ContainingLayer { get; set; }

        public bool IsRemoved
        {
            get { return this.SectionBox.IsRemoved; }
        }

        public bool IsInvalidated
        {
            // Never reports invalidation; the element is only recreated after ReleaseElements
            // clears SectionUI.
            get { return false; }
        }

        public SectionLayoutBox SectionBox { get; private set; }

        public UILayerUpdateContext CurrentUpdateContext { get; private set; }

        public SectionUIBase SectionUI { get; private set; }

        public PageUIProvider(SectionLayoutBox sectionBox)
        {
            this.SectionBox = sectionBox;
        }

        /// <summary>
        /// As an iterator this body runs only when the result is enumerated. Once created, the
        /// element is kept, so later calls yield the same instance and do not call UpdateUI again.
        /// </summary>
        public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;
            if (this.SectionUI == null)
            {
                DocumentLayoutMode layoutMode = this.SectionBox.GetRootDocument().LayoutMode;
                if (layoutMode == DocumentLayoutMode.Paged)
                {
                    this.SectionUI = this.CurrentUpdateContext.ObjectPool.CreateObject<Page>();
                    this.UpdateUI(context);
                }
                else
                {
                    this.SectionUI = this.CurrentUpdateContext.ObjectPool.CreateObject<WebLayoutUI>();
                }
            }

            yield return this.SectionUI;
        }

        public void Arrange(UILayerUpdateContext uILayerUpdateContext)
        {
            // Page presenters size the element in UpdateUI, so arranging leaves it as it is.
            if (uILayerUpdateContext.Presenter is DocumentPagePresenter)
            {
                return;
            }

            UIElement element = uILayerUpdateContext.Presenter as UIElement;
            if (element != null)
            {
                this.SectionUI.Width = element.DesiredSize.Width;
                this.SectionUI.Height = element.DesiredSize.Height;
            }
        }

        public void ReleaseElements()
        {
            this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.SectionUI);
            this.SectionUI = null;
        }

        public virtual void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
        {
            DocumentPagePresenter documentPagePresenter = uILayerUpdateContext.Presenter as DocumentPagePresenter;
            if (documentPagePresenter != null)
            {
                this.SectionUI.Width = documentPagePresenter.CurrentPageBoundingRectangle.Width;
                // Height is rounded up so the element is at least as tall as the page, e.g. 1056.4
                // becomes 1057.
                this.SectionUI.Height = Math.Ceiling(documentPagePresenter.CurrentPageBoundingRectangle.Height);
                this.SetPageBorders();
            }
        }

        /// <summary>
        /// Both borders start visible. A slice then hides the top border, and a box with
        /// IsNextContinuousSection set hides the bottom one.
        /// </summary>
        private void SetPageBorders()
        {
            this.SectionUI.IsTopBorderVisible = true;
            this.SectionUI.IsBottomBorderVisible = true;

            if (this.SectionBox.IsSlice)
            {
                this.SectionUI.IsTopBorderVisible = false;
            }

            if (this.SectionBox.IsNextContinuousSection)
            {
                this.SectionUI.IsBottomBorderVisible = false;
            }
        }
    }
}
