using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// A page's header and footer (the header and footer layer of a page presenter, or of the print presenter):
    /// the header presenter along the page's top, the footer presenter along its foot, each as wide as the page
    /// and as high as its margin. Out of the header and footer edit mode they are faded (unless
    /// <see cref="HasFadeInReadOnlyMode"/> is off, as in print) and do not take the mouse. A header or footer takes
    /// the focus when the box asks for it (the edit header and edit footer commands) or when a double click on this
    /// page started the edit mode in it.
    /// </summary>
    public class HeaderFooterContainer : Canvas
    {
        private const double FadedOpacity = 0.5;

        private readonly IUILayerContainer owner;

        public HeaderFooterContainer(IUILayerContainer owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            this.owner = owner;
            this.HasFadeInReadOnlyMode = true;

            this.HeaderPresenter = new HeaderPresenter(owner);
            this.FooterPresenter = new FooterPresenter();
            this.FooterPresenter.SetOwner(owner);

            this.Children.Add(this.HeaderPresenter);
            this.Children.Add(this.FooterPresenter);
        }

        public HeaderPresenter HeaderPresenter { get; private set; }

        public FooterPresenter FooterPresenter { get; private set; }

        /// <summary>
        /// Whether the header and footer are faded out of the edit mode.
        /// </summary>
        public bool HasFadeInReadOnlyMode { get; set; }

        public void UpdateUI(SectionLayoutBox sectionBox)
        {
            this.UpdateUI(sectionBox, false);
        }

        /// <summary>
        /// Shows the header and footer of the section box's page; <paramref name="canFocus"/> lets them take the focus
        /// when asked (a page presenter; not the print presenter).
        /// </summary>
        public void UpdateUI(SectionLayoutBox sectionBox, bool canFocus)
        {
            if (sectionBox == null)
            {
                return;
            }

            IDocumentEditorPresenterContainer container = this.owner.Owner;
            bool isInEditMode = container != null && container.IsInHeaderFooterEditMode;
            HeaderFooterUIContext context = container == null ? null : container.HeaderFooterUIContext;

            bool focusHeader = false;
            bool focusFooter = false;
            if (canFocus && isInEditMode && context != null)
            {
                bool startedHere = context.LastDoubleClickSource == this.owner;
                focusHeader = context.ForceHeaderFocus || (startedHere && context.IsDoubleClickInHeader);
                focusFooter = !focusHeader && (context.ForceFooterFocus || (startedHere && !context.IsDoubleClickInHeader));
                context.ForceHeaderFocus = false;
                context.ForceFooterFocus = false;
            }

            this.HeaderPresenter.Update(sectionBox, isInEditMode, focusHeader);
            this.FooterPresenter.Update(sectionBox, isInEditMode, focusFooter);

            SizeF pageSize = sectionBox.AssociatedSection.ActualPageSize;
            double headerHeight = Math.Max(0, this.HeaderPresenter.GetUIHeight());
            double footerHeight = Math.Max(0, this.FooterPresenter.GetUIHeight());

            this.Width = pageSize.Width;
            this.Height = pageSize.Height;

            this.HeaderPresenter.Width = pageSize.Width;
            this.HeaderPresenter.Height = headerHeight;
            Canvas.SetLeft(this.HeaderPresenter, 0);
            Canvas.SetTop(this.HeaderPresenter, 0);

            this.FooterPresenter.Width = pageSize.Width;
            this.FooterPresenter.Height = footerHeight;
            Canvas.SetLeft(this.FooterPresenter, 0);
            Canvas.SetTop(this.FooterPresenter, Math.Max(0, pageSize.Height - footerHeight));

            double opacity = !isInEditMode && this.HasFadeInReadOnlyMode ? FadedOpacity : 1;
            this.HeaderPresenter.Opacity = opacity;
            this.FooterPresenter.Opacity = opacity;
        }

        /// <summary>
        /// Lets the header and footer go of the page's section and of the box.
        /// </summary>
        public void CleanUp()
        {
            this.HeaderPresenter.CleanUp();
            this.FooterPresenter.CleanUp();
        }
    }
}
