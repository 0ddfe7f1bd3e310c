/*
 * Tree-view node for a performance counter object, the level above its instances. Setting
 * IsSelected pushes any definite value down to every instance, whose own setter then pushes it to
 * their counters. OnChildValueSelectionChanged rolls the instances' states back up into true,
 * false or null. Unlike the instance node, this setter does not notify Parent.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("PerfCounterObject: {_name}")]
    internal class PerformanceCounterObjectTreeViewModel : ViewModelBase<PerformanceCounterObjectTreeViewModel>, IPerformanceCounterObjectTreeViewModel
    {
        /// <summary>
        /// Set for the duration of the IsSelected setter so that calls to
        /// OnChildValueSelectionChanged made while the instances are being updated are ignored.
        /// </summary>
        private bool _isSelectedIsChanging;
        private string _name;
        private string _description;
        private bool? _isSelected = false;

        public PerformanceCounterObjectTreeViewModel(IPerformanceCounterConfigurationViewModel parent, string name, string description)
        {
            Parent = parent;
            Instances = new ObservableCollection<IPerformanceCounterObjectInstanceTreeViewModel>();
            _name = name;
            _description = description;
        }

        public IPerformanceCounterConfigurationViewModel Parent { get; private set; }

        public bool? IsSelected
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
                    // Null is not propagated, leaving each instance's own state intact.
                    if (_isSelected.HasValue)
                    {
                        foreach (var instance in Instances)
                        {
                            instance.IsSelected = _isSelected;
                        }
                    }
                }

                _isSelectedIsChanging = false;
            }
        }

        public void OnChildValueSelectionChanged()
        {
            if (_isSelectedIsChanging == false)
            {
                // Instances carry three-state values, so an instance in the mixed (null) state
                // matches neither test and makes the object null; an empty Instances list yields
                // true.
                if (Instances.All(instance => instance.IsSelected == true))
                {
                    IsSelected = true;
                }
                else if (Instances.All(instance => instance.IsSelected == false))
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

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, () => Description); }
        }

        public ObservableCollection<IPerformanceCounterObjectInstanceTreeViewModel> Instances { get; private set; }

        /// <summary>
        /// Children shown under this node in the tree.
        /// </summary>
        public IList LogicalChildren
        {
            get
            {
                //Hide instance level in structure when there is only one instance and instance has no names
                if (Instances.Count == 1 && Instances[0].Name == null)
                {
                    return Instances[0].Counters;
                }
                return Instances;
            }
        }
    }
}
