using System;
using System.Linq;
using System.Windows;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// Loads the theme's style dictionaries into a view that is shown outside the standalone application
    /// (whose resources already merge them), so that the view's XAML resolves the keys it uses.
    /// </summary>
    public static class StylesLoader
    {
        public const string BrushesStyleUri = "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml";
        public const string ControlStylesStyleUri = "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml";
        public const string GridViewStyleUri = "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml";
        public const string InputStylesUri = "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/InputStyles.xaml";
        public const string PropertyGridStylesUri = "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml";
        public const string TabControlStyles = "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TabControlStyles.xaml";
        public const string TextStylesStyleUri = "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml";

        /// <summary>
        /// Merges each dictionary into the element's resources, unless the application or the element already has it.
        /// </summary>
        public static void LoadStylesForNonStandalone(FrameworkElement element, params string[] styleUris)
        {
            foreach (string styleUri in styleUris)
            {
                Uri source = new Uri(styleUri, UriKind.Absolute);
                if (IsMerged(Application.Current != null ? Application.Current.Resources : null, source)
                    || IsMerged(element.Resources, source))
                {
                    continue;
                }

                element.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = source });
            }
        }

        private static bool IsMerged(ResourceDictionary resources, Uri source)
        {
            return resources != null
                && resources.MergedDictionaries.Any(d => d.Source == source || IsMerged(d, source));
        }
    }
}
