using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using Telerik.TestingFramework;
using System.Linq;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels
{
    /// <summary>
    /// A counter, the leaf of the counter tree (object, instance, counter). Checking it puts an entry for it in the
    /// configuration's selected counters and unchecking it takes that entry out, so the selection is what the tree
    /// shows; its instance then recomputes its own check state. Declared nowhere: written from the configuration view
    /// model, which builds the tree and restores a selection by setting IsSelected, and from its interface.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("PerfCounter: {_name}")]
    internal class PerformanceCounterTreeViewModel : ViewModelBase<PerformanceCounterTreeViewModel>, IPerformanceCounterTreeViewModel
    {
        private string _name;
        private string _description;
        private bool _isSelected;

        public PerformanceCounterTreeViewModel(IPerformanceCounterObjectInstanceTreeViewModel parent, string name, string description)
        {
            Parent = parent;
            _name = name;
            _description = description;
        }

        public IPerformanceCounterObjectInstanceTreeViewModel Parent { get; private set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (SetProperty(ref _isSelected, value, () => IsSelected))
                {
                    var selectedCounters = Parent.Parent.Parent.SelectedCounters;
                    var entry = selectedCounters.FirstOrDefault(counter => counter.SourceTreeNode == this);
                    if (_isSelected && entry == null)
                    {
                        selectedCounters.Add(new PerformanceCounterSelectedCounterViewModel(this));
                    }
                    else if (!_isSelected && entry != null)
                    {
                        selectedCounters.Remove(entry);
                    }

                    Parent.OnChildValueSelectionChanged();
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => Name); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, () => Description); }
        }
    }
}
