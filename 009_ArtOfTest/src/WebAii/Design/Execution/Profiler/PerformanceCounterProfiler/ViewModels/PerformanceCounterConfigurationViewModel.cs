/*
 * Backs the performance counter configuration view: it builds a sorted object, instance and
 * counter tree from the option data, marks tree counters selected from saved settings or extra
 * counter lists, and turns the SelectedCounters collection back into nested settings. Saved
 * settings arrive through ConfigurationData and are kept in _configData, so they can be applied
 * whether they come before or after PopulateOptionData builds the tree. Matching between settings
 * and tree is by exact name at each of the three levels, and entries with no match are skipped.
 * The two commands receive this view model at construction.
 */
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Commands;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels
{
    [DebuggerDisplay("AvailableObjects.Count = {AvailableObjects.Count}, SelectedCounters.Count = {SelectedCounters.Count}")]
    internal class PerformanceCounterConfigurationViewModel : ViewModelBase<PerformanceCounterConfigurationViewModel>, IPerformanceCounterConfigurationViewModel
    {
        private readonly IProfilerComponent _component;
        /// <summary>
        /// Settings last assigned through ConfigurationData; kept so PopulateOptionData can reapply
        /// them once the tree exists.
        /// </summary>
        private IDictionary<string, SampledPerformanceObject> _configData;

        /// <summary>
        /// Root nodes of the counter tree, rebuilt in place by InitializePerformanceCounterList;
        /// the collection instance itself never changes, so bindings to AvailableObjects stay
        /// valid.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<IPerformanceCounterObjectTreeViewModel> _availableObjects = new System.Collections.ObjectModel.ObservableCollection<IPerformanceCounterObjectTreeViewModel>();
        /// <summary>
        /// Flat list of chosen counters that GetSelectedCounters turns into settings;
        /// SelectCountersInTree clears it before marking tree items.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<IPerformanceCounterSelectedCounterViewModel> _selectedCounters = new System.Collections.ObjectModel.ObservableCollection<IPerformanceCounterSelectedCounterViewModel>();

        public PerformanceCounterConfigurationViewModel(IProfilerComponent component)
        {
            // The component is required because SourceComponent and Icon16x16 read from it.
            if (component == null) { throw new ArgumentNullException("component"); }

            OpenSelectCounterTemplatesCommand = new OpenSelectCounterTemplatesCommand(this);
            SaveSelectedCountersAsTemplate = new SaveSelectedCountersAsTemplateCommand(this);

            _component = component;
        }

        #region IProfilerConfigurationViewModel Members

        public IProfilerComponent SourceComponent
        {
            get { return _component; }
        }

        public IProfilerPluginConfigurationSettings ConfigurationData
        {
            get
            {
                // Reading always builds a new settings object from SelectedCounters, so changes
                // made to that object don't flow back into this view model.
                return GetSelectedCounters();
            }
            set
            {
                _configData = value as IDictionary<string, SampledPerformanceObject>;

                // A value that is not an IDictionary of SampledPerformanceObject becomes null
                // here and is not applied to the tree.
                if (_configData != null)
                {
                    // If the tree is still empty no node matches, and the same data is applied
                    // again by PopulateOptionData.
                    SelectCountersInTree(_configData);
                }
            }
        }

        public void PopulateOptionData(IEnvironmentalConfigurationOptions profilerTreeDefinition)
        {
            // Option data of any other type leaves the tree and the stored settings untouched.
            IEnumerable<PerformanceCounterObjectInfo> counters = profilerTreeDefinition as IEnumerable<PerformanceCounterObjectInfo>; 
            if (counters == null)
            {
                return;
            }

            InitializePerformanceCounterList(counters);

            // Covers settings assigned before the tree existed: they can only be matched now that
            // AvailableObjects is filled.
            if (_configData != null && _configData.Count > 0)
            {
                SelectCountersInTree(_configData);
            }
        }

        public string Title
        {
            get { return "Performance Counters"; }
        }

        public System.Windows.Media.ImageSource Icon16x16
        {
            get { return _component.Icon16x16; }
        }

        public ICommand OpenSelectCounterTemplatesCommand
        {
            get;
            private set;
        }

        public ICommand SaveSelectedCountersAsTemplate
        {
            get;
            private set;
        }

        #endregion

        private void InitializePerformanceCounterList(IEnumerable<PerformanceCounterObjectInfo> counters)
        {
            // Clears the old tree so a repeat call rebuilds rather than appends.
            AvailableObjects.Clear();

            List<PerformanceCounterObjectTreeViewModel> countersList = new List<PerformanceCounterObjectTreeViewModel>();
            foreach (PerformanceCounterObjectInfo counter in counters)
            {
                PerformanceCounterObjectTreeViewModel objectTree = new PerformanceCounterObjectTreeViewModel(this, counter.Name, counter.Name);
                countersList.Add(objectTree);

                // An object with no instances gets a single instance named null, so its counters
                // still show under one node; SelectCountersInTree matches that node by a null
                // instance name.
                IEnumerable<string> instances = counter.Instances.Count == 0
                                                                   ? new[] { (string)null }
                                                                   : counter.Instances;

                List<PerformanceCounterObjectInstanceTreeViewModel> instancesList = new List<PerformanceCounterObjectInstanceTreeViewModel>();
                foreach (string instance in instances)
                {
                    PerformanceCounterObjectInstanceTreeViewModel instanceTree = new PerformanceCounterObjectInstanceTreeViewModel(objectTree, instance);
                    instancesList.Add(instanceTree);

                    List<IPerformanceCounterTreeViewModel> counterList = new List<IPerformanceCounterTreeViewModel>();
                    foreach (string performanceCounter in counter.Counters)
                    {
                        // Every instance gets its own copy of the object's counters, so each
                        // counter name appears once per instance.
                        PerformanceCounterTreeViewModel counterTreeViewModel = new PerformanceCounterTreeViewModel(instanceTree, performanceCounter, counter.Name);
                        counterList.Add(counterTreeViewModel);
                    }

                    // Children are sorted by name at every level before being added, so the order
                    // of the option data doesn't affect the tree.
                    instanceTree.Counters.AddRange(counterList.OrderBy(vm => vm.Name));
                }

                objectTree.Instances.AddRange(instancesList.OrderBy(vm => vm.Name));
            }

            AvailableObjects.AddRange(countersList.OrderBy(vm => vm.Name));
        }

        public System.Collections.ObjectModel.ObservableCollection<IPerformanceCounterObjectTreeViewModel> AvailableObjects
        {
            get
            {
                return _availableObjects;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<IPerformanceCounterSelectedCounterViewModel> SelectedCounters
        {
            get
            {
                return _selectedCounters;
            }
        }

        /// <summary>
        /// Groups the flat SelectedCounters list into object, instance and counter dictionaries,
        /// creating each level the first time it is seen; for example, two counters of object
        /// Process, instance app.1 yield one object with one instance holding both counters.
        /// </summary>
        private PerformanceCounterConfigurationSettings GetSelectedCounters()
        {
            PerformanceCounterConfigurationSettings returnValue = new PerformanceCounterConfigurationSettings();

            if (_selectedCounters != null)
            {
                foreach (IPerformanceCounterSelectedCounterViewModel counter in SelectedCounters)
                {
                    SampledPerformanceObject performanceObject;
                    if (!returnValue.TryGetValue(counter.ObjectName, out performanceObject))
                    {
                        performanceObject = new SampledPerformanceObject();
                        performanceObject.Name = counter.ObjectName;
                        returnValue.Add(counter.ObjectName, performanceObject);
                    }

                    SampledPerformanceObjectInstance instance;
                    // The instance key has dots replaced by %2E and a null name turned into an
                    // empty string, while the instance's Name keeps the original; for example,
                    // app.1 is stored under key app%2E1 with Name app.1.
                    string instanceNameWithDotsReplaced = (counter.InstanceName ?? string.Empty).Replace(".", "%2E");
                    if (!performanceObject.Instances.TryGetValue(instanceNameWithDotsReplaced, out instance))
                    {
                        instance = new SampledPerformanceObjectInstance();
                        instance.Name = counter.InstanceName;
                        performanceObject.Instances.Add(instanceNameWithDotsReplaced, instance);
                    }

                    SampledPerformanceCounter counterSample;
                    // A counter selected twice under the same object and instance is stored once.
                    if (!instance.Counters.TryGetValue(counter.CounterName, out counterSample))
                    {
                        counterSample = new SampledPerformanceCounter() { Name = counter.CounterName };
                        instance.Counters.Add(counter.CounterName, counterSample);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Marks tree counters matching the given object, instance and counter names as selected,
        /// without clearing earlier selections; a null list is ignored and names with no tree match
        /// are skipped.
        /// </summary>
        public void SelectAdditionalCounters(IEnumerable<IPerformanceCounterSelectedCounterViewModel> additionalCounters)
        {
            if (additionalCounters == null)
            {
                return;
            }

            foreach (var counter in additionalCounters)
            {
                var objectTreeViewModel = AvailableObjects.FirstOrDefault(vm => vm.Name == counter.ObjectName);
                if (objectTreeViewModel != null)
                {
                    var instanceTreeViewModel = objectTreeViewModel.Instances.FirstOrDefault(vm => vm.Name == counter.InstanceName);
                    if (instanceTreeViewModel != null)
                    {
                        var counterTreeViewModel = instanceTreeViewModel.Counters.FirstOrDefault(vm => vm.Name == counter.CounterName);
                        if (counterTreeViewModel != null)
                        {
                            counterTreeViewModel.IsSelected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the selection with the saved settings: SelectedCounters is emptied, then each
        /// object, instance and counter found by name in the tree gets IsSelected set to true.
        /// </summary>
        private void SelectCountersInTree(IDictionary<string, SampledPerformanceObject> objectsToSelect)
        {
            SelectedCounters.Clear();

            foreach (SampledPerformanceObject selectedObject in objectsToSelect.Values)
            {
                IPerformanceCounterObjectTreeViewModel objectViewModel = AvailableObjects.FirstOrDefault(vm => vm.Name == selectedObject.Name);
                if (objectViewModel != null)
                {
                    foreach (SampledPerformanceObjectInstance selectedInstance in selectedObject.Instances.Values)
                    {
                        // Lookup uses the Name stored on each level, not the dictionary key, so an
                        // instance saved under an escaped key such as app%2E1 still matches the
                        // tree node app.1.
                        IPerformanceCounterObjectInstanceTreeViewModel instanceViewModel = objectViewModel.Instances.FirstOrDefault(vm => vm.Name == selectedInstance.Name);
                        if (instanceViewModel != null)
                        {
                            foreach (SampledPerformanceCounter selectedCounter in selectedInstance.Counters.Values)
                            {
                                IPerformanceCounterTreeViewModel counterTreeViewModel = instanceViewModel.Counters.FirstOrDefault(vm => vm.Name == selectedCounter.Name);
                                if (counterTreeViewModel != null)
                                {
                                    // Only true is ever assigned here; tree items not named in the
                                    // settings keep whatever IsSelected value they had.
                                    counterTreeViewModel.IsSelected = true;
                                }
                            }
                        }
                    }
                }
            }

        }
    }
}
