using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;


namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Shows an Image control that will automatically scale to show all of the image without scroll bars
    /// If the size of the image is smaller than the control, the control will shrink to fit a smaller image
    /// </summary>
    public class AdjustableImage : Image
    {
        /// <summary>
        /// Limits the control's maximum size to the bitmap's size, so it can shrink to fit but
        /// never stretch past the image.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Name == "Source")
            {
                BitmapImage bmp = this.Source as BitmapImage;
                if (bmp != null)
                {
                    this.MaxHeight = bmp.Height;
                    this.MaxWidth = bmp.Width;
                    this.Visibility = Visibility.Visible;
                }
                else
                {
                    // A source that is null or not a BitmapImage hides the control while keeping
                    // its layout space.
                    this.Visibility = Visibility.Hidden;
                }
            }

            base.OnPropertyChanged(e);
        }
    }
}
