/*
 * Turns an IProfilerConfigurationViewModel into the configuration view that its SourceComponent
 * creates. Any other value, null included, gets a placeholder text block. A new view is produced
 * on each conversion, and the view model is passed in so the component can bind the view to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.TestStudio.Interfaces.Profiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    [ValueConversion(typeof(IProfilerConfigurationViewModel), typeof(IProfilerConfigurationView))]
    public class Performance_ProfilerConfigurationViewModelToViewConverter : SimpleSingleValueConverterExtensionBase
    {
        /// <summary>
        /// Placeholder that fills the IProfilerConfigurationView slot only for display, with a
        /// centred "(no view available)" message. Title and Icon16x16 are plain storage.
        /// </summary>
        private class DummyConfigurationView : TextBlock, IProfilerConfigurationView
        {
            public DummyConfigurationView()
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

            /// <summary>
            /// There is no configuration to save here, so any caller that persists views must check
            /// for this type or catch NotSupportedException.
            /// </summary>
            public byte[] PersistConfiguration()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Applying configuration to a Test also throws, so the placeholder must never take
            /// part in applying settings.
            /// </summary>
            public void ApplyConfiguration(Test test)
            {
                throw new NotSupportedException();
            }
        }

        public override object Convert(object value)
        {
            IProfilerConfigurationViewModel vm = value as IProfilerConfigurationViewModel;

            if (vm != null)
            {
                return (vm.SourceComponent.CreateConfigurationView(vm));
            }

            return (new DummyConfigurationView() { Title = "(none)" });
        }
    }
}
