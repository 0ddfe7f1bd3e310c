/*
 * A command that opens a modal 600×400 template-selection window. The window works on a new
 * SelectCounterTemplateViewModel backed by a new CounterTemplateStore. On OK, the counters chosen
 * there are passed to the configuration view model given at construction. CanExecute is always
 * true, and this class never raises CanExecuteChanged.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Services;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Views;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Commands
{
    internal class OpenSelectCounterTemplatesCommand : ICommand
    {
        private readonly IPerformanceCounterConfigurationViewModel _viewModelToAddCountersTo;

        public OpenSelectCounterTemplatesCommand(
            IPerformanceCounterConfigurationViewModel viewModelToAddCountersTo)
        {
            _viewModelToAddCountersTo = viewModelToAddCountersTo;
        }


        public event EventHandler CanExecuteChanged = (a, b) => { };

        public void Execute(object parameter)
        {
            var viewModel = new SelectCounterTemplateViewModel(new CounterTemplateStore());
            var selectTemplateView = new SelectCounterTemplateView(viewModel);
            // Any result other than OK leaves the target view model unchanged.
            if (ModalWindow.Show(selectTemplateView, 600, 400, null, null) == DialogResult.OK)
            {
                _viewModelToAddCountersTo.SelectAdditionalCounters(viewModel.SelectedCounters);
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
    }
}
