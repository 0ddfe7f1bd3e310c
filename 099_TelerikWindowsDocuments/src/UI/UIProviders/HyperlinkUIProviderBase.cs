/*
 * Holds the hyperlink behaviour shared by UI providers; concrete subclasses supply the inline, the
 * element and the layer callbacks. RegisterHyperlinkHandlers wires mouse handlers and a tooltip
 * onto an element, and UnregisterHyperlinkHandlers removes the same handlers. A press and release
 * count as a hyperlink click only when the root document's navigation mode allows it. A click
 * raises the document's hyperlink event. Unless a subscriber marks that event handled,
 * OpenHyperlink either jumps to a bookmark or passes an http, https, ftp or mailto address to
 * Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    public abstract class HyperlinkUIProviderBase : IUIProvider
    {
        public IUILayer ContainingLayer { get; set; }

        public abstract Inline HyperlinkInline { get; }

        public abstract FrameworkElement UIElement { get; }

        public abstract bool IsRemoved { get; }

        public abstract bool IsInvalidated { get; }

        public abstract RectangleF BoundingRectangle { get; }

        public abstract IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context);

        public abstract void Arrange(UILayerUpdateContext uILayerUpdateContext);

        public abstract void UpdateUI(UILayerUpdateContext uILayerUpdateContext);

        public abstract void ReleaseElements();

        /// <summary>
        /// Handlers are added without checking for earlier subscriptions, so a second call on the
        /// same element subscribes them twice.
        /// </summary>
        protected void RegisterHyperlinkHandlers(UIElement uiElement)
        {
            uiElement.MouseLeftButtonDown += this.UIElement_MouseLeftButtonDown;
            uiElement.MouseLeftButtonUp += this.UIElement_MouseLeftButtonUp;
            uiElement.MouseEnter += this.UIElement_MouseEnter;

            string toolTipFormatString = this.HyperlinkInline.GetRootDocument().HyperlinkToolTipFormatString;
            // The tooltip is set only when the document defines a format string, and it is
            // rewritten only when the formatted URL differs from the current tooltip.
            if (!string.IsNullOrEmpty(toolTipFormatString))
            {
                string uri = HyperlinkNavigationModeHelper.GetHyperlinkUrl(this.HyperlinkInline, toolTipFormatString);

                if (string.Compare((string)ToolTipService.GetToolTip(uiElement), uri) != 0)
                {
                    ToolTipService.SetToolTip(uiElement, uri);
                }
            }
        }

        protected void UnregisterHyperlinkHandlers(UIElement uiElement)
        {
            uiElement.MouseLeftButtonDown -= this.UIElement_MouseLeftButtonDown;
            uiElement.MouseLeftButtonUp -= this.UIElement_MouseLeftButtonUp;
            uiElement.MouseEnter -= this.UIElement_MouseEnter;
        }

        private void UIElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HyperlinkNavigationMode hyperlinkNavigationMode = this.HyperlinkInline.GetRootDocument().HyperlinkNavigationMode;

            if (HyperlinkNavigationModeHelper.ShouldFireHyperlinkClick(hyperlinkNavigationMode))
            {
                // When clicks navigate, the press is marked handled, so the routed event stops
                // reaching handlers that do not listen for handled events.
                e.Handled = true;
            }
        }

        private void UIElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HyperlinkNavigationMode hyperlinkNavigationMode = this.HyperlinkInline.GetRootDocument().HyperlinkNavigationMode;

            if (HyperlinkNavigationModeHelper.ShouldFireHyperlinkClick(hyperlinkNavigationMode))
            {
                HyperlinkClickedEventArgs eventArgs = new HyperlinkClickedEventArgs(this.HyperlinkInline.HyperlinkURL, this.HyperlinkInline.HyperlinkTarget);
                this.HyperlinkInline.GetRootDocument().OnHyperlinkClicked(this.HyperlinkInline, eventArgs);

                // Document subscribers get the first chance; setting Handled on the args
                // suppresses the default navigation below.
                if (!eventArgs.Handled)
                {
                    HyperlinkUIProviderBase.OpenHyperlink(this.HyperlinkInline);
                }

                e.Handled = true;
            }
        }

        private void UIElement_MouseEnter(object sender, MouseEventArgs e)
        {
            RadDocument document = this.HyperlinkInline.GetRootDocument();
            if (document != null)
            {
                HyperlinkNavigationMode hyperlinkNavigationMode = document.HyperlinkNavigationMode;

                if (this.UIElement != null)
                {
                    // The cursor is recomputed on every entry, so a change of navigation mode
                    // takes effect the next time the pointer enters. It is a hand when a click
                    // would navigate and an I-beam otherwise.
                    this.UIElement.Cursor = HyperlinkNavigationModeHelper.ShouldFireHyperlinkClick(hyperlinkNavigationMode) ? Cursors.Hand : Cursors.IBeam;
                }
            }
        }

        internal static void OpenHyperlink(Inline hyperlinkInline)
        {
            FieldRangeStartBase fieldStart = hyperlinkInline.FieldStart;
            // Walks outward through enclosing field starts to the nearest HyperlinkRangeStart, so
            // an inline nested in another field inside a hyperlink still finds its hyperlink. The
            // result is null if there is none.
            while (fieldStart != null && !(fieldStart is HyperlinkRangeStart))
            {
                fieldStart = fieldStart.FieldStart;
            }

            HyperlinkRangeStart hyperlinkStart = fieldStart as HyperlinkRangeStart;
            // Anchor links move to the bookmark named by NavigateUri inside the same document
            // instead of launching anything.
            if (hyperlinkStart != null && hyperlinkStart.HyperlinkInfo.IsAnchor)
            {
                RadDocument document = hyperlinkInline.GetRootDocument();
                document.GoToBookmark(hyperlinkStart.HyperlinkInfo.NavigateUri);
            }
            else
            {
                string hyperlinkUrl = hyperlinkInline.HyperlinkURL;
                // Empty, relative or other-scheme URLs are dropped without any notice.
                if (!HyperlinkUIProviderBase.IsWebOrMailUri(hyperlinkUrl))
                {
                    return;
                }

                try
                {
                    // Any exception from launching is caught and ignored, so a failed launch
                    // leaves the click with no visible effect.
                    Process.Start(hyperlinkUrl);
                }
                catch (Exception)
                {
                }
            }
        }

        private static bool IsWebOrMailUri(string url)
        {
            Uri uri;
            // Only strings that parse as absolute URIs with an http, https, ftp or mailto scheme
            // return true; file paths and other schemes return false.
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return false;
            }

            return uri.Scheme == Uri.UriSchemeHttp
                || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeFtp
                || uri.Scheme == Uri.UriSchemeMailto;
        }
    }
}
