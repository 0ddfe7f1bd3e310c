/*
 * Builds a graph series label from a PerformanceProfileMetadataViewModel: its Timestamp in local
 * time, a dash, then the binding's ConverterParameter. The four-argument Convert is overridden so
 * that the parameter is available.
 */
using System;
using System.Windows.Data;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    [ValueConversion(typeof(PerformanceProfileMetadataViewModel), typeof(String))]
    public class PerformanceMainView_MetadataToGraphSeriesTextConverter : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PerformanceProfileMetadataViewModel vm = value as PerformanceProfileMetadataViewModel;

            if (vm == null)
            {
                // Binding.DoNothing leaves the target's current text unchanged instead of clearing
                // it.
                return Binding.DoNothing;
            }

            String returnText = String.Empty;

            if (vm != null)
            {
                // With the parameter "Baseline" the label reads "<local timestamp> - Baseline".
                // The timestamp text follows the current culture's default format.
                returnText = String.Format("{0} - {1}", vm.Timestamp.ToLocalTime(), parameter);
            }

            return returnText;
        }
    }
}
