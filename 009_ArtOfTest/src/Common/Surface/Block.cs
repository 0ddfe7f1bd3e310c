namespace ArtOfTest.Common.Surface
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// One block of the loading animation: a small rounded square that the animation places on its canvas.
    /// </summary>
    public class Block : Border
    {
        public Block()
        {
            this.Width = 8;
            this.Height = 8;
            this.CornerRadius = new CornerRadius(2);
            this.Background = Brushes.SteelBlue;
        }
    }
}
