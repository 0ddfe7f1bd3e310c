/*
 * Maps a sample view model to the control that displays it. A
 * PerformanceBlendedSampleDataViewModel gets a PerformanceBlendedSampleDataView. Any other
 * IProfilerSampleViewModel asks its SourceComponent to build the view. Values of any other type,
 * null included, get a placeholder text block.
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
    [ValueConversion(typeof(IProfilerSampleViewModel), typeof(IProfilerSampleView))]
    public class PerformanceDetailsView_SampleViewModelToViewConverter : SimpleSingleValueConverterExtensionBase
    {
        /// <summary>
        /// Placeholder that satisfies IProfilerSampleView with a centred "(no view available)"
        /// message. Title and Icon16x16 are plain storage.
        /// </summary>
        private class DummySampleView : TextBlock, IProfilerSampleView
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
            // The blended check runs first, so that type is always given the local view and never
            // reaches the SourceComponent path.
            if (value is PerformanceBlendedSampleDataViewModel)
            {
                return new PerformanceBlendedSampleDataView() { ViewModel = value as PerformanceBlendedSampleDataViewModel };
            }

            IProfilerSampleViewModel vm = value as IProfilerSampleViewModel;

            if (vm != null)
            {
                // The view model is passed back in so that the component can bind the view it
                // creates to this sample.
                return vm.SourceComponent.CreateSampleView(vm);
            }

            return (new DummySampleView() { Title = "(none)" });
        }
    }
}
