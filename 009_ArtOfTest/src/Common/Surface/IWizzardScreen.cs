/*
 * One wizard screen: the element to display, its requested size, icons, button tooltip, and an
 * Execute action whose button ShowExecuteButton controls.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace ArtOfTest.Common.Surface
{
    public interface IWizzardScreen
    {
        FrameworkElement Screen { get; }

        Size RequestedSize { get; }
        bool ShowExecuteButton { get; }
        void Execute();
        BitmapSource ApplicationIcon { get; }
        BitmapSource ApplicationIconRollover { get; }
       
        string ButtonToolTip { get; }
    }
}
