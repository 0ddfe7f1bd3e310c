/*
 * Extends RadListBox to show RadGalleryItem containers at a fixed item size. When each container
 * is prepared, ordinary items get the gallery's ItemHeight and ItemWidth. Header items keep their
 * own size and stop receiving hit testing. The preview events belong to RadGalleryItem; the
 * gallery attaches their handlers to itself with AddHandler, so one handler covers item events
 * routed through the gallery. Selection is always allowed.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Controls
{
    [System.Windows.StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(RadGalleryItem))]
    public class RadGallery : RadListBox
    {
        /// <summary>
        /// These fields are assigned in the static constructor instead of in their declarations.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty;
        public static readonly DependencyProperty ItemWidthProperty;

        [System.Obsolete("This property will be removed, use the Height property instead.")]
        public static readonly DependencyProperty ViewportHeightProperty;

        public static readonly DependencyProperty ViewportWidthProperty;

        static RadGallery()
        {
            // The default is NaN, and NaN assigned to a FrameworkElement's Height or Width means
            // automatic size, so items size to their content until this is set.
            ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(RadGallery), new PropertyMetadata(double.NaN));
            ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(RadGallery), new PropertyMetadata(double.NaN));
            // Registered without metadata, so it defaults to 0.0, unlike the NaN defaults of the
            // other size properties.
            ViewportHeightProperty = DependencyProperty.Register("ViewportHeight", typeof(double), typeof(RadGallery), null);
            ViewportWidthProperty = DependencyProperty.Register("ViewportWidth", typeof(double), typeof(RadGallery), new PropertyMetadata(double.NaN));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadGallery), new FrameworkPropertyMetadata(typeof(RadGallery)));
        }

        public RadGallery()
        {
            TelerikLicense.Verify(this);
        }

        /// <summary>
        /// Wraps the item-level routed event, so handlers added here receive it for any item whose
        /// event routes through this gallery.
        /// </summary>
        public event EventHandler<Telerik.Windows.RadRoutedEventArgs> DeactivatePreview
        {
            add
            {
                this.AddHandler(RadGalleryItem.DeactivatePreviewEvent, value);
            }

            remove
            {
                this.RemoveHandler(RadGalleryItem.DeactivatePreviewEvent, value);
            }
        }

        public event EventHandler<Telerik.Windows.RadRoutedEventArgs> ActivatePreview
        {
            add
            {
                this.AddHandler(RadGalleryItem.ActivatePreviewEvent, value);
            }

            remove
            {
                this.RemoveHandler(RadGalleryItem.ActivatePreviewEvent, value);
            }
        }

        public double ItemHeight
        {
            get
            {
                return (double)base.GetValue(RadGallery.ItemHeightProperty);
            }
            set
            {
                this.SetValue(RadGallery.ItemHeightProperty, value);
            }
        }

        public double ItemWidth
        {
            get
            {
                return (double)base.GetValue(RadGallery.ItemWidthProperty);
            }
            set
            {
                this.SetValue(RadGallery.ItemWidthProperty, value);
            }
        }

        [System.Obsolete("This property will be removed, use the Height property instead.")]
        public double ViewportHeight
        {
            get
            {
                return (double)base.GetValue(RadGallery.ViewportHeightProperty);
            }
            set
            {
                this.SetValue(RadGallery.ViewportHeightProperty, value);
            }
        }

        public double ViewportWidth
        {
            get
            {
                return (double)this.GetValue(RadGallery.ViewportWidthProperty);
            }
            set
            {
                this.SetValue(RadGallery.ViewportWidthProperty, value);
            }
        }

        /// <summary>
        /// Restores the gallery's own type as the default style key used by StyleManager.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadGallery));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadGalleryItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadGalleryItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The direct cast relies on every container being a RadGalleryItem, which
            // GetContainerForItemOverride and IsItemItsOwnContainerOverride ensure.
            RadGalleryItem galleryItem = (RadGalleryItem)element;

            if (galleryItem.IsHeader)
            {
                galleryItem.IsHitTestVisible = false;
            }
            else
            {
                // The sizes are applied before the base preparation runs; the NaN defaults leave
                // size automatic.
                galleryItem.Height = this.ItemHeight;
                galleryItem.Width = this.ItemWidth;
            }

            base.PrepareContainerForItemOverride(element, item);
        }

        protected override bool CanPerformSelection()
        {
            // Always true, so selection is never blocked at this level.
            return true;
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadGallery));
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic mode uses the base list box peer, and any other
            // mode uses GalleryAutomationPeer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new GalleryAutomationPeer(this);
        }
    }
}
