/*
 * Contract for the highlight menu host: it holds the menu applications, the recording manager and
 * the current highlighted element with its images, and it shows, hides, resizes, exits and moves
 * forward to wizard screens.
 */
using System.Collections.Generic;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Windows.Controls;

namespace ArtOfTest.Common.Surface
{
    interface IMenu
    {
        List<IMenuApplication> Applications
        {
            get;
            set;
        }

        IRecordingManager Manager { get; set; }
        HighlightInfo CurrentElement { get; set; }
        BitmapSource CurrentElementBitmap { get; set; }
        OverlaySurfaceBase Surface { get; }
        string TitleText { get; set; }

        /// <summary>
        /// Resize takes height before width.
        /// </summary>
        void Resize(double height, double width);
        void Show();
        void Hide();
        void Exit();
        
        /// <summary>
        /// Takes a System.Drawing rectangle and returns a WPF BitmapSource.
        /// </summary>
        BitmapSource GetElementImage(Rectangle r);
        /// <summary>
        /// A System.Drawing Bitmap, kept beside the WPF CurrentElementBitmap.
        /// </summary>
        Bitmap CurrentElementOldBitmap { get; set; }
        void LoadEffect(IHighlightEffect effect, HighlightInfo currentInfo);

        void GoForward(IWizzardScreen ui);
        void DetectBoundries();
    }
}
