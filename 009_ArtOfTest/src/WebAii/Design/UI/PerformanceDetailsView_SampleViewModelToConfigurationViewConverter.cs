/*
 * Maps a sample view model to a control for the configuration area. A
 * PerformanceBlendedSampleDataViewModel gets a new PerformanceBlendedSampleDataView bound to it.
 * Every other value, null included, gets a placeholder text block. A new control is built on each
 * conversion.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telerik.TestStudio.Interfaces.Profiler;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    [ValueConversion(typeof(IProfilerSampleViewModel), typeof(IProfilerSampleConfigurationView))]
    public class PerformanceDetailsView_SampleViewModelToConfigurationViewConverter : SimpleSingleValueConverterExtensionBase
    {
        /// <summary>
        /// Placeholder that satisfies IProfilerSampleConfigurationView with a centred "(no view
        /// available)" message. Title and Icon16x16 are plain storage, and the icon is left null.
        /// </summary>
        private class DummySampleView : TextBlock, IProfilerSampleConfigurationView
        {
            public DummySampleView()
            {
                this.Text = "(no view available)";

                this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            }

            public string Title
            {
                get;
                set;
            }

            public ImageSource Icon16x16
            {
                get; set;
            }
        }

        public override object Convert(object value)
        {
            // The type test comes before the "as" cast, so the ViewModel assigned below is never
            // null.
            if (value is PerformanceBlendedSampleDataViewModel)
            {
                return new PerformanceBlendedSampleDataView() { ViewModel = value as PerformanceBlendedSampleDataViewModel };
            }

            // The placeholder is titled "(none)" so that anything showing its Title still has
            // text.
            return (new DummySampleView() { Title = "(none)" });
        }
    }
}
