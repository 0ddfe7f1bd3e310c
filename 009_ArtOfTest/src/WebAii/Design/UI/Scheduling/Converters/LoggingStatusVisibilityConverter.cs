/*
 * Gives Visible only when all three bound values are set, the first two are true and the third is
 * non-null. In every other case it gives Hidden.
 */
using System.Windows;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Converters
{
    public class LoggingStatusVisibilityConverter : SimpleMultiValueConverterExtensionBase
    {
        public override object Convert(object[] values)
        {
            if (values.Length >= 3 &&
                values[0] != DependencyProperty.UnsetValue &&
                values[1] != DependencyProperty.UnsetValue &&
                values[2] != DependencyProperty.UnsetValue)
            {
                // The first two values must be booleans; any other type or null makes these casts
                // throw.
                bool isEnabled = (bool) values[0];
                bool isConnected = (bool) values[1];
                object value = values[2];

                if (isEnabled && isConnected && value != null)
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Hidden;
        }
    }
}
