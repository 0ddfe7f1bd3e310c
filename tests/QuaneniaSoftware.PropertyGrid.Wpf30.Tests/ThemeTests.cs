using QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes;
using QuaneniaSoftware.Windows.Themes;
using Xunit;

namespace QuaneniaSoftware.PropertyGrid.Wpf30.Tests
{
    public class ThemeTests
    {
        // A theme is loaded from its location: the compiled markup of this assembly, not a source file
        // and not a resource of the application that hosts the grid.
        [Fact]
        public void TreeListViewTheme_LocatesItsMarkupInThisAssembly()
        {
            ThemedResourceDictionary dictionary = new TreeListViewClassicDictionary();

            Assert.Equal("/QuaneniaSoftware.PropertyGrid.Wpf30;component/TreeListView/Wpf/Themes/Generic_Classic.xaml", dictionary.LocationUri.OriginalString);
        }
    }
}
