using System;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.Common.Design.EventArguments
{
    /// <summary>
    /// Element Node Event Arguments
    /// </summary>
    public class ElementNodeEventArgs : EventArgs

    {
        /// <summary>
        /// Element node
        /// </summary>
        public ElementNode Node { get; set; }

        // ctor
        public ElementNodeEventArgs(ElementNode node)
        {
            // The node is not checked, so it can be null, and handlers may replace it through the
            // public setter.
            Node = node;
        }
    }
}
