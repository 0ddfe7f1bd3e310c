using System;
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ElementImageSettingsView.xaml
    /// </summary>
    public partial class ElementImageSettingsView : UserControl
    {
        public ElementImageSettingsView() { InitializeComponent(); }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScrollViewer sv = sender as ScrollViewer;

            // Keeps the image 40 units narrower than the scroll area; a viewer under 40 wide
            // yields a MaxWidth of zero.
            elementImage.MaxWidth = Math.Max(0, sv.ActualWidth - 40);
        }
    }
}
