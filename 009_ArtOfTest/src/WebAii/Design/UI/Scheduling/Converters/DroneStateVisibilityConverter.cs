/*
 * Shows an element only when the bound value names a MachineState listed in VisibleStates. Null,
 * unparseable and unlisted values give Hidden rather than Collapsed, so the element keeps its
 * layout space.
 */
using System;
using System.Collections.Generic;
using Telerik.TestingFramework.Wpf;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Converters
{
    public class DroneStateVisibilityConverter : SimpleSingleValueConverterExtensionBase
    {
        public DroneStateVisibilityConverter()
        {
            // Empty by default, so nothing is visible until states are listed.
            this.VisibleStates = new List<MachineState>();
        }

        public override object Convert(object value)
        {
            if (value == null)
            {
                return System.Windows.Visibility.Hidden;
            }

            MachineState state;
            // Parses the value's text, so an enum value, its name or its numeric text all work.
            if (!Enum.TryParse(value.ToString(), out state))
            {
                return System.Windows.Visibility.Hidden;
            }

            if (this.VisibleStates.Contains(state))
            {
                return System.Windows.Visibility.Visible;
            }

            return System.Windows.Visibility.Hidden;
        }

        public List<MachineState> VisibleStates { get; set; }
    }
}
