using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The window shown while the image capturing settings page clears the images of all the project's elements:
    /// the page opens it modal and closes it when the clearing ends.
    /// </summary>
    public class ClearImagesDialog : Window
    {
        public ClearImagesDialog()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(20);
            panel.Children.Add(new TextBlock { Text = "Clearing the images of all elements..." });
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Width = 240, Height = 12, Margin = new Thickness(0, 10, 0, 0) });
            Content = panel;
        }
    }
}
