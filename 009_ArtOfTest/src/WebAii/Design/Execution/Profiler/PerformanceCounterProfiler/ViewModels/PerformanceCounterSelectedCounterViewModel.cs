using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using Newtonsoft.Json;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels
{
    /// <summary>
    /// An entry of the selected counters: the counter named by its object, instance and counter names, with the tree
    /// node it was checked from. A counter template keeps its entries (PerformanceCounterTemplate.Counters), so only
    /// the three names are written; the tree node is not. Declared nowhere: written from its interface and the tree's
    /// counters, which add it when checked. The Loader lists it among the known types, which the XML readers hand to
    /// the DataContractSerializer; as its base classes are no data contracts, it is one by ISerializable, with the
    /// same three names (JSON keeps to JsonObject).
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [System.Diagnostics.DebuggerDisplay("{_objectName}\\{_instanceName}\\{_counterName}")]
    internal class PerformanceCounterSelectedCounterViewModel : ViewModelBase<PerformanceCounterSelectedCounterViewModel>, IPerformanceCounterSelectedCounterViewModel, ISerializable
    {
        private IPerformanceCounterTreeViewModel _sourceTreeNode;
        private string _objectName;
        private string _instanceName;
        private string _counterName;

        public PerformanceCounterSelectedCounterViewModel()
        {
        }

        public PerformanceCounterSelectedCounterViewModel(IPerformanceCounterTreeViewModel sourceTreeNode)
        {
            _sourceTreeNode = sourceTreeNode;
            _objectName = sourceTreeNode.Parent.Parent.Name;
            _instanceName = sourceTreeNode.Parent.Name;
            _counterName = sourceTreeNode.Name;
        }

        protected PerformanceCounterSelectedCounterViewModel(SerializationInfo info, StreamingContext context)
        {
            _objectName = info.GetString("ObjectName");
            _instanceName = info.GetString("InstanceName");
            _counterName = info.GetString("CounterName");
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ObjectName", _objectName);
            info.AddValue("InstanceName", _instanceName);
            info.AddValue("CounterName", _counterName);
        }

        public IPerformanceCounterTreeViewModel SourceTreeNode
        {
            get { return _sourceTreeNode; }
            set { SetProperty(ref _sourceTreeNode, value, () => SourceTreeNode); }
        }

        [JsonProperty]
        public string ObjectName
        {
            get { return _objectName; }
            set { SetProperty(ref _objectName, value, () => ObjectName); }
        }

        [JsonProperty]
        public string InstanceName
        {
            get { return _instanceName; }
            set { SetProperty(ref _instanceName, value, () => InstanceName); }
        }

        [JsonProperty]
        public string CounterName
        {
            get { return _counterName; }
            set { SetProperty(ref _counterName, value, () => CounterName); }
        }
    }
}
