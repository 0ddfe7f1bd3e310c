using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Shows its content and, while IsBusy is set, lays a half-transparent cover with the busy content (a text such
    /// as "Loading...") over it; the covered content takes no input meanwhile.
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(RadBusyIndicator), new PropertyMetadata("Loading..."));

        public RadBusyIndicator()
        {
            this.Template = CreateTemplate();
        }

        public bool IsBusy
        {
            get { return (bool)this.GetValue(IsBusyProperty); }
            set { this.SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return this.GetValue(BusyContentProperty); }
            set { this.SetValue(BusyContentProperty, value); }
        }

        private static ControlTemplate CreateTemplate()
        {
            var busyToVisibility = new BooleanToVisibilityConverter();

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(UIElement.IsHitTestVisibleProperty, new Binding("IsBusy") { RelativeSource = RelativeSource.TemplatedParent, Converter = new NotConverter() });

            var busyText = new FrameworkElementFactory(typeof(ContentPresenter));
            busyText.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            busyText.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            busyText.SetBinding(ContentPresenter.ContentProperty, new Binding("BusyContent") { RelativeSource = RelativeSource.TemplatedParent });

            var cover = new FrameworkElementFactory(typeof(Border));
            cover.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            cover.SetBinding(UIElement.VisibilityProperty, new Binding("IsBusy") { RelativeSource = RelativeSource.TemplatedParent, Converter = busyToVisibility });
            cover.AppendChild(busyText);

            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(content);
            root.AppendChild(cover);

            return new ControlTemplate(typeof(RadBusyIndicator)) { VisualTree = root };
        }

        private sealed class NotConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(bool)value;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(bool)value;
            }
        }
    }
}
