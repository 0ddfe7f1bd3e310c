using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    using ArtOfTest.WebAii.Design.ProjectModel;

    /// <summary>
    /// Event args for a list of TestListNode
    /// </summary>
    public class TestListNodeEventArg : EventArgs
    {
        /// <summary>
        /// Kept read-only from outside, but the list itself is still shared and can be changed.
        /// </summary>
        List<TestListNode> testListNodes;

        /// <summary>
        /// A constructor that builds an argument out of a list of TestListNodes
        /// </summary>
        /// <param name="nodes">list of TestListNodes</param>
        internal TestListNodeEventArg(List<TestListNode> nodes)
        {
            // The caller's list is stored by reference, not copied.
            this.testListNodes = nodes;
        }

        /// <summary>
        /// A constructor that builds an argument out of a single TestListNode
        /// </summary>
        /// <param name="node">TestListNode</param>
        internal TestListNodeEventArg(TestListNode node)
        {
            // The single-node form always produces a list of one, even for a null node, so
            // handlers can treat both forms the same way.
            this.testListNodes = new List<TestListNode>();
            // Adding null here gives a list with one null entry rather than an empty list.
            this.testListNodes.Add(node);
        }

        /// <summary>
        /// Gets a list of TestListNode
        /// </summary>
        internal List<TestListNode> TestListNodes
        {
            get
            {
                return testListNodes;
            }
        }
    }
}
