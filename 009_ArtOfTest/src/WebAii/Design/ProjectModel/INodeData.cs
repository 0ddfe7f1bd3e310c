using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Interface to be implemented by all data objects in the project hierarchy.
    /// </summary>
    public interface INodeData : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the unique key of this node data
        /// </summary>
        string GetUniqueKey();

        /// <summary>
        /// Returns the node kind
        /// </summary>
        int Kind { get; }

        /// <summary>
        /// Returns a copy of this node data
        /// </summary>
        INodeData Clone();

        /// <summary>
        /// Copies this node data into another one
        /// </summary>
        void CopyTo(INodeData o);

        /// <summary>
        /// Gets/sets the friendly name
        /// </summary>
        string FriendlyName { get; set; }
    }

    /// <summary>
    /// Defines the node kind
    /// </summary>
    public enum NodeKind
    {
        /// <summary>
        /// A root node. All hierarchy starts with the root node
        /// </summary>
        Root = 0,

        /// <summary>
        /// A Page node kind represents a uniquely identified web page
        /// </summary>
        Page = 1,

        /// <summary>
        /// A Frame node kind represents a uniquely identified frame. A frame node can be a child to a page node or a child to another frame node (recursive frames)
        /// </summary>
        Frame = 2,

        /// <summary>
        /// A Region node kind represents a uniquely identified region in any page
        /// </summary>
        Region = 3,

        /// <summary>
        /// An element node kind represents a uniquely identified element in any page
        /// </summary>
        Element = 4
    }
}
