/*
 * View models for picking performance counters from a three-level tree of objects, their instances
 * and each instance's counters, plus a flat list of the counters picked. Each tree node exposes
 * its Parent, so navigation runs upward from counter to instance to object to the configuration
 * view model. Object and instance nodes also expose OnChildValueSelectionChanged, a hook for a
 * change in a child's selection. Each selected-counter entry keeps the object, instance and
 * counter names and a link to its source tree node. A separate template view model loads templates
 * and exposes the chosen ones and their counters.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Input;
using ArtOfTest.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces
{
    public interface IPerformanceCounterConfigurationViewModel : IProfilerConfigurationViewModel, INotifyPropertyChanged
    {
        ICommand OpenSelectCounterTemplatesCommand { get; }

        ICommand SaveSelectedCountersAsTemplate { get; }

        ObservableCollection<IPerformanceCounterObjectTreeViewModel> AvailableObjects { get; }

        ObservableCollection<IPerformanceCounterSelectedCounterViewModel> SelectedCounters { get; }

        /// <summary>
        /// Takes a sequence of selected-counter entries, the same type that SelectedCounters and
        /// the template view model hold.
        /// </summary>
        void SelectAdditionalCounters(IEnumerable<IPerformanceCounterSelectedCounterViewModel> additionalCounters);
    }

    public interface IPerformanceCounterObjectInstanceTreeViewModel
    {
        IPerformanceCounterObjectTreeViewModel Parent { get; }

        /// <summary>
        /// Nullable, so an instance node can hold a third, unset value; counter nodes use a plain
        /// bool.
        /// </summary>
        Boolean? IsSelected { get; set; }

        String Name { get; set; }

        ObservableCollection<IPerformanceCounterTreeViewModel> Counters { get; }

        void OnChildValueSelectionChanged();
    }

    public interface IPerformanceCounterObjectTreeViewModel
    {
        /// <summary>
        /// The top of the upward chain: object nodes point to the configuration view model itself.
        /// </summary>
        IPerformanceCounterConfigurationViewModel Parent { get; }

        /// <summary>
        /// Indicates if the box is checked.
        /// </summary>
        Boolean? IsSelected { get; set; }

        /// <summary>
        /// Name of the object.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Tooltip for the objects.
        /// </summary>
        String Description { get; set; }

        ObservableCollection<IPerformanceCounterObjectInstanceTreeViewModel> Instances { get; }

        /// <summary>
        /// An untyped list kept alongside the typed Instances collection.
        /// </summary>
        IList LogicalChildren { get; }

        void OnChildValueSelectionChanged();
    }

    public interface IPerformanceCounterSelectedCounterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Settable link from a flat selection entry back to the counter node in the tree.
        /// </summary>
        IPerformanceCounterTreeViewModel SourceTreeNode { get; set; }

        String ObjectName { get; set; }

        String InstanceName { get; set; }

        String CounterName { get; set; }
    }

    public interface IPerformanceCounterTreeViewModel
    {
        IPerformanceCounterObjectInstanceTreeViewModel Parent { get; }

        /// <summary>
        /// Indicates if the box is checked.
        /// </summary>
        Boolean IsSelected { get; set; }

        /// <summary>
        /// Name of the counter.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Tooltip for the Counters.
        /// </summary>
        String Description { get; set; }
    }

    public interface ISelectCounterTemplateViewModel : INotifyPropertyChanged
    {
        IEnumerable<IPerformanceCounterTemplate> AvailableTemplates { get; }

        IEnumerable<IPerformanceCounterTemplate> SelectedTemplates { get; set; }

        /// <summary>
        /// Settable, unlike the configuration view model's SelectedCounters, which is read-only.
        /// </summary>
        ObservableCollection<IPerformanceCounterSelectedCounterViewModel> SelectedCounters { get; set; }

        ICommand DeleteSelectedCommand { get; set; }

        void LoadTemplates();
    }
}
