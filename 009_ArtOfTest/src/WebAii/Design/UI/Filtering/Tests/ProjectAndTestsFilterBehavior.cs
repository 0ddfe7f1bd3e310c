// ProjectAndTestsFilterBehavior is declared in no file of the first commit: written from its caller (the project explorer's
// controller, which takes the tests filter off the tree when the project closes) and from the filter it keeps,
// NameAndTypeFilterDescriptor (the name, test-as-step, in-development and test type filter of the tests' tree list).
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.Filtering.Tests
{
    /// <summary>
    /// The tests filter of each of the project explorer's tree lists: made and put on the tree on first use, taken off
    /// when the project closes.
    /// </summary>
    public static class ProjectAndTestsFilterBehavior
    {
        private static readonly Dictionary<RadTreeListView, NameAndTypeFilterDescriptor> instances = new Dictionary<RadTreeListView, NameAndTypeFilterDescriptor>();

        /// <summary>
        /// The tree list's filter (made and applied to the tree on first use).
        /// </summary>
        public static NameAndTypeFilterDescriptor GetInstance(RadTreeListView treeListView)
        {
            NameAndTypeFilterDescriptor descriptor;
            if (!instances.TryGetValue(treeListView, out descriptor))
            {
                descriptor = new NameAndTypeFilterDescriptor(treeListView);
                treeListView.FilterDescriptors.Add(descriptor.CompositeDescriptor);
                instances.Add(treeListView, descriptor);
            }

            return descriptor;
        }

        /// <summary>
        /// Takes the tree list's filter off it: all its rows show again.
        /// </summary>
        public static void RemoveInstance(RadTreeListView treeListView)
        {
            NameAndTypeFilterDescriptor descriptor;
            if (instances.TryGetValue(treeListView, out descriptor))
            {
                treeListView.FilterDescriptors.Remove(descriptor.CompositeDescriptor);
                instances.Remove(treeListView);
            }
        }
    }
}
