using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Commands;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Services.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels
{
    /// <summary>
    /// The template picker's model: the templates the store holds, the ones the user selects and the counters of those
    /// (what OpenSelectCounterTemplatesCommand adds to the configuration on OK), and the command that deletes the selected
    /// templates. Declared nowhere: written from its interface, the picker's view and the commands that use it.
    /// </summary>
    internal class SelectCounterTemplateViewModel : ViewModelBase<SelectCounterTemplateViewModel>, ISelectCounterTemplateViewModel
    {
        private readonly ICounterTemplateStore _store;
        private IEnumerable<IPerformanceCounterTemplate> _availableTemplates = Enumerable.Empty<IPerformanceCounterTemplate>();
        private IEnumerable<IPerformanceCounterTemplate> _selectedTemplates = Enumerable.Empty<IPerformanceCounterTemplate>();
        private ObservableCollection<IPerformanceCounterSelectedCounterViewModel> _selectedCounters = new ObservableCollection<IPerformanceCounterSelectedCounterViewModel>();
        private ICommand _deleteSelectedCommand;

        public SelectCounterTemplateViewModel(ICounterTemplateStore store)
        {
            _store = store;
            DeleteSelectedCommand = new DeleteSelectedTemplate(this);
            LoadTemplates();
        }

        public IEnumerable<IPerformanceCounterTemplate> AvailableTemplates
        {
            get { return _availableTemplates; }
            private set { SetProperty(ref _availableTemplates, value, () => AvailableTemplates); }
        }

        /// <summary>
        /// Setting the selection collects the counters of the selected templates, in their order.
        /// </summary>
        public IEnumerable<IPerformanceCounterTemplate> SelectedTemplates
        {
            get { return _selectedTemplates; }
            set
            {
                if (SetProperty(ref _selectedTemplates, value, () => SelectedTemplates))
                {
                    SelectedCounters = new ObservableCollection<IPerformanceCounterSelectedCounterViewModel>(
                        (_selectedTemplates ?? Enumerable.Empty<IPerformanceCounterTemplate>())
                            .Where(template => template.Counters != null)
                            .SelectMany(template => template.Counters));
                }
            }
        }

        public ObservableCollection<IPerformanceCounterSelectedCounterViewModel> SelectedCounters
        {
            get { return _selectedCounters; }
            set { SetProperty(ref _selectedCounters, value, () => SelectedCounters); }
        }

        public ICommand DeleteSelectedCommand
        {
            get { return _deleteSelectedCommand; }
            set { SetProperty(ref _deleteSelectedCommand, value, () => DeleteSelectedCommand); }
        }

        /// <summary>
        /// Reads the templates from the store again; the selection is cleared, since it may name deleted templates.
        /// </summary>
        public void LoadTemplates()
        {
            AvailableTemplates = _store.AvailableTemplates.ToList();
            SelectedTemplates = Enumerable.Empty<IPerformanceCounterTemplate>();
        }
    }
}
