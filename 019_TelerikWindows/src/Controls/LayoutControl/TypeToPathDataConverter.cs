/*
 * Maps a Type to one of five fixed path-data strings for a 16x16 icon, converting in one direction
 * only. Convert compares the value against layout control types by exact equality and returns the
 * matching constant. Any other type, including a derived one, gets DefaultPath.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    /// Converts a type to a specific 16x16 path.
    /// Element = Path<br/>
    /// Attributes =  Data = (The result of the conversion), Fill = (Any colored brush), Width = 16, Height = 16
    /// </summary>
    public class TypeToPathDataConverter : IValueConverter
    {
        #region Constants

        /// <summary>
        /// Returned as plain strings; tab groups and tab group items share this path.
        /// </summary>
        private const string TabGroupPath = "M2,2 6,2 6,4 14,4 14,14 2,14 z M3,5 13,5 13,13 3,13z M7,2 10,2 10,3 7,3z M11,2 14,2 14,3 11,3z M4,8 12,8 12,9 4,9z M4,10 12,10 12,11 4,11z";
        private const string GroupPath = "M2,4 14,4 14,5 2,5z M2,6 14,6 14,7 2,7zM2,8 14,8 14,9 2,9z M2,10 14,10 14,11 2,11z M2,12 14,12 14,13 2,13z";
        private const string ExpanderGroupPath = "M2,2 14,2 14,14 2,14 z M3,5 13,5 13,13 3,13z M4,8 12,8 12,9 4,9z M4,10 12,10 12,11 4,11z";
        private const string DefaultPath = "M2,2L14,2L14,14L2,14zM3,3L13,3L13,13L3,13z";
        private const string SplitterPath = "M6,2 9,2 9,14 6,14z M7,6 8,6 8,7 7,7z M7,8 8,8 8,9 7,9z M7,10 8,10 8,11 7,11z M5,5 5,11 2,8z M10,5 10,11 13,8z";
        #endregion

        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws InvalidCastException when the value is not a Type. A null value
            // passes the cast, matches no branch, and yields DefaultPath.
            var type = (Type)value;
            string path = string.Empty;

            // The checks use == rather than IsAssignableFrom, so a subclass of any listed type
            // falls through to DefaultPath.
            if (type == typeof(LayoutControlTabGroup))
            {
                path = TypeToPathDataConverter.TabGroupPath;
            }
            else if (type == typeof(LayoutControlExpanderGroup))
            {
                path = TypeToPathDataConverter.ExpanderGroupPath;
            }
            else if (type == typeof(LayoutControlGroup))
            {
                path = TypeToPathDataConverter.GroupPath;
            }
            else if (type == typeof(LayoutControlTabGroupItem))
            {
                // Tab group items reuse the tab group icon rather than having their own path.
                path = TypeToPathDataConverter.TabGroupPath;
            }
            else if (type == typeof(LayoutControlSplitter))
            {
                path = TypeToPathDataConverter.SplitterPath;
            }
            else
            {
                path = TypeToPathDataConverter.DefaultPath;
            }

            return path;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
