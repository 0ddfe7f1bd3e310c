/*
 * WPF value converter that turns a DatabaseStatus into a green brush for Online and a red brush
 * for any other status. It only converts one way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.TestStudio.Shared.Storage;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Converters
{
    public class DatabaseStatusToSolidColorBrushConverter : IValueConverter
    {
        /// <summary>
        /// Only these two keys exist. Convert maps every non-Online status to the Offline key, so
        /// the lookup never misses.
        /// </summary>
        private static readonly IDictionary<DatabaseStatus, SolidColorBrush> DatabaseStatusColors =
            new Dictionary<DatabaseStatus, SolidColorBrush>
            {
                { DatabaseStatus.Online, new SolidColorBrush(Colors.Green) },
                { DatabaseStatus.Offline, new SolidColorBrush(Colors.Red) }
            };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-DatabaseStatus value throws; for null, the type in the message prints
            // as empty.
            if (!(value is DatabaseStatus))
            {
                throw new ArgumentException(string.Format("Value of type {0} cannot be converted to DatabaseStatus!", value?.GetType()));
            }

            if ((DatabaseStatus) value != DatabaseStatus.Online)
            {
                return DatabaseStatusColors[DatabaseStatus.Offline];
            }

            return DatabaseStatusColors[DatabaseStatus.Online];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two-way bindings that write back through this converter throw.
            throw new NotImplementedException();
        }
    }
}
