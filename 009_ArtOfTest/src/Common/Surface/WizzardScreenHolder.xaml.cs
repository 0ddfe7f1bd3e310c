/*
 * A WPF user control whose constructor only builds the visual tree declared in its paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ArtOfTest.WebAii.Design;
using Telerik.Windows.Controls;
namespace ArtOfTest.Common.Surface
{
    public partial class WizzardScreenHolder : UserControl
    {
        public WizzardScreenHolder()
        {
            // Must run before any named XAML element is used, since those fields stay null until
            // then.
            InitializeComponent();
        }
    }
}
