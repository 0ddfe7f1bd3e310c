/*
 * Converts a page URL comparison mode to its member name for display, and parses the text back
 * into that enum.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class PageUrlModeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Enum.Parse is called with ignoreCase true, so a name typed in any letter case
            // matches a member. Text that matches no member name throws.
            return (PageUriCompareMode)Enum.Parse(typeof(PageUriCompareMode), value.ToString(), true);
        }
    }
}
