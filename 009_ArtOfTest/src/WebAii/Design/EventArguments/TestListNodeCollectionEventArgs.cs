using System;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    using ArtOfTest.WebAii.Design.ProjectModel;

    /// <summary>
    /// Event args for an observable collection of TestListNode
    /// </summary>
    public class TestListNodeCollectionEventArgs : EventArgs
    {
        /// <summary>
        /// The observable collection is kept by reference, so changes made by handlers raise its
        /// own change notifications.
        /// </summary>
        ObservableCollection<TestListNode> nodes;

        /// <summary>
        /// Default constructor 
        /// </summary>
        /// <param name="nodes">Collection of TestListNode</param>
        internal TestListNodeCollectionEventArgs(ObservableCollection<TestListNode> nodes)
        {
            // No copy or null check is made here.
            this.nodes = nodes;
        }

        /// <summary>
        /// Gets or sets the collection of TestListNodes
        /// </summary>
        internal ObservableCollection<TestListNode> TestListNodes
        {
            get
            {
                return nodes;
            }
            set
            {
                // Replacing the collection here does not notify anyone who subscribed to the old
                // instance.
                nodes = value;
            }
        }
    }
}
