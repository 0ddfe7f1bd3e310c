using System;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes;
using QuaneniaSoftware.Windows.Themes;
using Xunit;

namespace QuaneniaSoftware.PropertyGrid.Wpf30.Tests
{
    public class ThemeTests
    {
        // A theme is loaded from its location: the compiled markup of this assembly, not a source file
        // and not a resource of the application that hosts the grid.
        [Theory]
        [InlineData(typeof(TreeListViewAeroNormalColorDictionary), "AeroNormalColor")]
        [InlineData(typeof(TreeListViewClassicDictionary), "Classic")]
        [InlineData(typeof(TreeListViewLunaHomesteadDictionary), "LunaHomestead")]
        [InlineData(typeof(TreeListViewLunaMetallicDictionary), "LunaMetallic")]
        [InlineData(typeof(TreeListViewLunaNormalColorDictionary), "LunaNormalColor")]
        [InlineData(typeof(TreeListViewRoyaleNormalColorDictionary), "RoyaleNormalColor")]
        public void TreeListViewTheme_LocatesItsMarkupInThisAssembly(Type dictionaryType, string theme)
        {
            var dictionary = (ThemedResourceDictionary)Activator.CreateInstance(dictionaryType);

            Assert.Equal(theme, dictionary.Theme);
            Assert.Equal("/QuaneniaSoftware.PropertyGrid.Wpf30;component/TreeListView/Wpf/Themes/Generic_" + theme + ".xaml", dictionary.LocationUri.OriginalString);
        }
    }
}
