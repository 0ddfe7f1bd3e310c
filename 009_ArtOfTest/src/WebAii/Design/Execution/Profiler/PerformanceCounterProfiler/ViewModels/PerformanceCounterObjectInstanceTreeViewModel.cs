/*
 * Tree-view node for one instance of a performance counter object, sitting between an object node
 * (Parent) and its counter nodes. Selection flows both ways: setting IsSelected pushes a definite
 * value down to every counter and then asks the parent to recompute, while
 * OnChildValueSelectionChanged rolls the counters' states up into true, false or null for a mixed
 * state.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.TestingFramework;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("PerfCounterObjectInstance: {_name}")]
    internal class PerformanceCounterObjectInstanceTreeViewModel : ViewModelBase<PerformanceCounterObjectInstanceTreeViewModel>, IPerformanceCounterObjectInstanceTreeViewModel
    {
        /// <summary>
        /// True only while the IsSelected setter runs; OnChildValueSelectionChanged does nothing
        /// then, so a recomputation triggered while values are pushed down to the counters cannot
        /// overwrite the value being set.
        /// </summary>
        private bool _isSelectedIsChanging;
        private string _name;
        /// <summary>
        /// Three-state selection: null means some counters are selected and some are not.
        /// </summary>
        private bool? _isSelected = false;

        protected PerformanceCounterObjectInstanceTreeViewModel()
        {
            Parent = null;
        }

        public PerformanceCounterObjectInstanceTreeViewModel(IPerformanceCounterObjectTreeViewModel parent, string name)
        {
            Counters = new ObservableCollection<IPerformanceCounterTreeViewModel>();
            Parent = parent;
            _name = name;
        }

        public IPerformanceCounterObjectTreeViewModel Parent { get; private set; }

        public virtual bool? IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelectedIsChanging = true;

                //update all children
                if (SetProperty(ref _isSelected, value, () => IsSelected))
                {
                    // A null (mixed) value is not pushed down, so the counters keep their own
                    // states; the parent is still notified whenever SetProperty reports a change.
                    if (_isSelected.HasValue)
                    {
                        foreach (var counter in Counters)
                        {
                            counter.IsSelected = _isSelected.Value;
                        }
                    }
                    Parent.OnChildValueSelectionChanged();
                }

                _isSelectedIsChanging = false;
            }
        }

        public virtual void OnChildValueSelectionChanged()
        {
            if (_isSelectedIsChanging == false)
            {
                // Example: three counters with two selected gives null. With no counters, All is
                // true for an empty sequence, so the instance becomes selected.
                if (Counters.All(counter => counter.IsSelected))
                {
                    IsSelected = true;
                }
                else if (Counters.All(counter => !counter.IsSelected))
                {
                    IsSelected = false;
                }
                else
                {
                    IsSelected = null;
                }
            }
        }


        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => Name); }
        }

        public virtual ObservableCollection<IPerformanceCounterTreeViewModel> Counters { get; private set; }
    }
}
