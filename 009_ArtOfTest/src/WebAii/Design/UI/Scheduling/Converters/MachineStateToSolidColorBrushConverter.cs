/*
 * WPF value converter that turns a MachineState into a green brush for Alive and a red brush for
 * any other state. Both brushes are static and shared by every instance and binding. Converting
 * back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Converters
{
    public class MachineStateToSolidColorBrushConverter : IValueConverter
    {
        /// <summary>
        /// Only Alive and Dead are keys, which is why Convert folds every other state into Dead.
        /// </summary>
        private static readonly IDictionary<MachineState, SolidColorBrush> MachineStateColors = new Dictionary<MachineState, SolidColorBrush>
        {
            { MachineState.Alive, new SolidColorBrush(Colors.Green) },
            { MachineState.Dead, new SolidColorBrush(Colors.Red) }
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-MachineState value throws ArgumentException; for null, the type in the
            // message prints as empty.
            if (!(value is MachineState))
            {
                throw new ArgumentException(string.Format("Value of type {0} cannot be converted to MachineState!", value?.GetType()));
            }
            
            var stateValue = (MachineState) value;
            // Only Alive gets the Alive colour; every other state, including any new enum member,
            // gets the Dead brush, so the dictionary lookup never misses.
            return stateValue == MachineState.Alive
                ? MachineStateColors[MachineState.Alive]
                : MachineStateColors[MachineState.Dead];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two-way bindings that write back through this converter throw.
            throw new NotImplementedException();
        }
    }
}
