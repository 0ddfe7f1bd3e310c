// RecorderMapping is declared in no file of the first commit: written for the recorders' mapping callbacks (the host's
// callback contract asks each recorder to map its placeholder elements: StartMapping, AddElementsForMapping,
// RemoveMappedElement, IsMapping).
using System.Collections.Generic;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    /// <summary>
    /// The host's placeholder elements a recorder is mapping to elements of what it records (Start, Add); each leaves
    /// the list when it is mapped or deleted (Remove).
    /// </summary>
    internal class RecorderMapping
    {
        private List<INodeData> _mappingElements = new List<INodeData>();

        internal void Start(List<INodeData> dummyElements)
        {
            _mappingElements = new List<INodeData>();
            Add(dummyElements);
        }

        internal void Add(List<INodeData> dummyElements)
        {
            if (dummyElements == null)
                return;

            foreach (INodeData element in dummyElements)
            {
                if (element != null && !_mappingElements.Contains(element))
                    _mappingElements.Add(element);
            }
        }

        internal void Remove(INodeData dummyElement)
        {
            _mappingElements.Remove(dummyElement);
        }

        /// <summary>
        /// Mapping goes on while placeholder elements are left to map.
        /// </summary>
        internal bool IsMapping
        {
            get { return _mappingElements.Count > 0; }
        }
    }
}
