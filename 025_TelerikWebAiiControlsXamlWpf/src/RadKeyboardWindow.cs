/*
 * Reuses RadWindow unchanged under its own type and adds no members.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Runtime.CompilerServices;

    public class RadKeyboardWindow : RadWindow
    {
        public RadKeyboardWindow()
        {
        }
    }
}
