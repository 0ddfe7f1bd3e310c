using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Settings of a window that go to the native window hosting it: title, icon, taskbar button,
    /// transparency with its opaque background, and the corner radius of its clip.
    /// </summary>
    public static class RadWindowInteropHelper
    {
        public static readonly DependencyProperty AllowTransparencyProperty =
            DependencyProperty.RegisterAttached("AllowTransparency", typeof(bool), typeof(RadWindowInteropHelper), new PropertyMetadata(false));

        public static readonly DependencyProperty ClipMaskCornerRadiusProperty =
            DependencyProperty.RegisterAttached("ClipMaskCornerRadius", typeof(CornerRadius), typeof(RadWindowInteropHelper), new PropertyMetadata(new CornerRadius()));

        public static readonly DependencyProperty OpaqueWindowBackgroundProperty =
            DependencyProperty.RegisterAttached("OpaqueWindowBackground", typeof(Brush), typeof(RadWindowInteropHelper), null);

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.RegisterAttached("Icon", typeof(ImageSource), typeof(RadWindowInteropHelper), null);

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.RegisterAttached("Title", typeof(string), typeof(RadWindowInteropHelper), null);

        public static readonly DependencyProperty ShowInTaskbarProperty =
            DependencyProperty.RegisterAttached("ShowInTaskbar", typeof(bool), typeof(RadWindowInteropHelper), new PropertyMetadata(true));

        public static bool GetAllowTransparency(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowTransparencyProperty);
        }

        public static void SetAllowTransparency(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowTransparencyProperty, value);
        }
    }
}
