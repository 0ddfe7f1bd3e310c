using System;
using System.CodeDom;
using System.ComponentModel;

namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// Used to defined the type of the node data held in NodeModel's NodeData property.
    /// </summary>
    public enum NodeKind
    {
        /// <summary>
        /// Declared without explicit numbers, so values follow declaration order; inserting a
        /// member renumbers all later kinds.
        /// </summary>
        Root,
        Page,
        Frame,
        Region,
        Element,
        SubElement, //This means that the object is an STE 
        SilverlightApp,
        WpfApplication,
        WpfWindow,
        Find,
        TargetElement,
        XPath,
        PageUri,
        FrameSetFrame,
        WPFFrame,
        WPFWindow = WpfWindow
    }

    /// <summary>
    /// Defines an object that can be held in Nodedata and accessed regardless of the derived type.
    /// All node data objects can be held using this interface class.
    /// </summary>
    public interface INodeData : INotifyPropertyChanged
    {
        /// <summary>
        /// Kind is an int rather than NodeKind, so callers cast it and nothing limits it to the
        /// defined kinds.
        /// </summary>
        string FriendlyName { get; set; }
        /// <summary>
        /// Match and GetUniqueKey both relate to identity, so implementations should keep them
        /// consistent with each other.
        /// </summary>
        string GetUniqueKey();
        int Kind { get;}
        CodeExpression VariableReference { get; set; }

        /// <summary>
        /// Clones this object and returns a new object with the appropriate type.
        /// </summary>
        INodeData Clone();

        /// <summary>
        /// Determines whether the INodeData Object is equal to this Object
        /// </summary>
        bool Match(INodeData obj);

        /// <summary>
        /// Copies the properties of this object to another INodeData
        /// </summary>
        void CopyTo(INodeData o);

    }
}
