using System;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// An item of a gallery: pointing at it asks for a preview of its choice, leaving it ends the preview.
    /// A header item titles the items after it.
    /// </summary>
    public class RadGalleryItem : RadListBoxItem
    {
        public static readonly DependencyProperty IsHeaderProperty =
            DependencyProperty.Register("IsHeader", typeof(bool), typeof(RadGalleryItem), new PropertyMetadata(false));

        public static readonly RoutedEvent ActivatePreviewEvent =
            EventManager.RegisterRoutedEvent("ActivatePreview", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadGalleryItem));

        public static readonly RoutedEvent DeactivatePreviewEvent =
            EventManager.RegisterRoutedEvent("DeactivatePreview", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadGalleryItem));

        public bool IsHeader
        {
            get { return (bool)this.GetValue(IsHeaderProperty); }
            set { this.SetValue(IsHeaderProperty, value); }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.RaiseEvent(new RadRoutedEventArgs(ActivatePreviewEvent, this));
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.RaiseEvent(new RadRoutedEventArgs(DeactivatePreviewEvent, this));
        }
    }
}
