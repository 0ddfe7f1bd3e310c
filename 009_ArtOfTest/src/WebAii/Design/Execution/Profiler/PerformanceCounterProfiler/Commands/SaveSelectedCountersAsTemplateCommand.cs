/*
 * A command that saves the currently selected performance counters as a named template. Execute
 * asks for the name in a modal 300×200 window, builds a PerformanceCounterTemplate from the view
 * model's SelectedCounters and that name, and stores it through a new CounterTemplateStore.
 * CanExecute requires at least one selected counter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using static ArtOfTest.Common.TraceInfo;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Services;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Views;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Commands
{
    internal class SaveSelectedCountersAsTemplateCommand : ICommand
    {
        private readonly IPerformanceCounterConfigurationViewModel _performanceCounterConfigurationViewModel;

        public SaveSelectedCountersAsTemplateCommand(IPerformanceCounterConfigurationViewModel performanceCounterConfigurationViewModel)
        {
            _performanceCounterConfigurationViewModel = performanceCounterConfigurationViewModel;
            // Each add or remove in the selected-counter collection raises CanExecuteChanged, so
            // the bound control enables or disables itself as the count moves between zero and
            // more than zero.
            _performanceCounterConfigurationViewModel.SelectedCounters.CollectionChanged += (o, e) =>
            {
                CanExecuteChanged(this, new EventArgs());
            };
        }

        public event EventHandler CanExecuteChanged = (a, b) => { };

        public void Execute(object parameter)
        {
            var saveCounterTemplateViewModel = new SaveCounterTemplateViewModel();
            var saveTemplateWindow = new SaveCounterTemplateView(saveCounterTemplateViewModel);
            if (ModalWindow.Show(saveTemplateWindow, 300, 200, null, null) != DialogResult.OK)
            {
                // Cancel or closing the window stops here without saving anything.
                return;
            }

            var template = new PerformanceCounterTemplate()
            {
                Counters = _performanceCounterConfigurationViewModel.SelectedCounters,
                DisplayName = saveCounterTemplateViewModel.NewTemplateName
            };

            try
            {
                var counterTemplateStore = new CounterTemplateStore();
                // StoreTemplates takes a list, so the single template is wrapped in one.
                counterTemplateStore.StoreTemplates(new List<IPerformanceCounterTemplate> { template });
            }
            catch (Exception e)
            {
                // A failure to store is shown to the user and traced, and it does not propagate
                // out of Execute.
                MessageBoxes.ShowErrorDialog("Problem saving template: " + e.Message);
                Error.WriteException(e, "Error trying to save profiler template");
            }
        }

        public bool CanExecute(object parameter)
        {
            return _performanceCounterConfigurationViewModel.SelectedCounters.Count > 0;
        }
    }
}
