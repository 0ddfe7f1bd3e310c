/*
 * Filters a collection of ProfilerComponentWrapperViewModel down to the entries whose
 * HasSampleView is true. Input that is not such a collection, null included, gives an empty
 * collection instead of null, so the bound list always has a value.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    [ValueConversion(typeof(ObservableCollection<ProfilerComponentWrapperViewModel>), typeof(ObservableCollection<ProfilerComponentWrapperViewModel>))]
    public class Performance_OmitPluginsWithoutSampleViewConverter : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value)
        {
            ObservableCollection<ProfilerComponentWrapperViewModel> plugins = value as ObservableCollection<ProfilerComponentWrapperViewModel>;

            if (plugins != null)
            {
                // Where keeps the source order. The result is rebuilt only when the binding
                // converts again.
                return
                    plugins.Where(vm => vm.HasSampleView).AsObservableCollection();
            }

            return new ObservableCollection<ProfilerComponentWrapperViewModel>();
        }
    }
}
