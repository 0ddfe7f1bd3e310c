/*
 * Builds a tree of page, frame, region and element nodes. Each node holds one master INodeData
 * plus a shadow copy for every ElementDescriptor that references the same location. Attach
 * subscribes a node to its own property changes and to its children collection. A property change
 * on the master is copied by reflection onto every shadow, the owning tests are notified, and the
 * project regenerates element code; adding or removing children also regenerates it.
 * RemoveByDescriptor and RemoveSelfIfNeeded walk upward to drop a descriptor's shadows and prune
 * nodes left with none. Equality follows the node data, which is how branches are matched.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel.Items;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    internal class ElementNode
    {
        public const int MAX_FRIENDLYNAME_LENGTH = 50;

        private INodeData _node;
        private ElementNode _parent;
        /// <summary>
        /// Holds one entry per descriptor. Dictionary.Add throws if the same descriptor is shadowed
        /// twice on one node.
        /// </summary>
        private Dictionary<ElementDescriptor, INodeData> _shadowNodes;
        private ElementNodeCollection _children;
        private int _nodeDepth;
        private ElementDescriptor _descriptor;
        private Project _ownerProject;

        public ElementNode(INodeData node, ElementDescriptor descriptor) : this()
        {
            _node = node;
            _descriptor = descriptor;
        }

        /// <summary>
        /// Every node, whichever constructor builds it, gets an empty shadow map and an empty
        /// children collection, so neither is ever null.
        /// </summary>
        private ElementNode()
        {
            _shadowNodes = new Dictionary<ElementDescriptor, INodeData>();
            _children = new ElementNodeCollection();
        }

        public ElementDescriptor AssociatedDescriptor
        {
            get { return _descriptor; }
        }

        /// <summary>
        /// Removes any subscriptions to events requied for maintaining the updates.
        /// </summary>
        public void Detach()
        {
            // Must mirror Attach handler by handler, so that a pruned node stops reacting to edits
            // and no longer triggers code regeneration.
            _node.PropertyChanged -= new PropertyChangedEventHandler(_node_PropertyChanged);
            _children.NodeAdded -= new System.EventHandler<ElementNodeEventArgs>(_children_NodeAdded);
            _children.NodeRemoved -= new System.EventHandler<ElementNodeEventArgs>(_children_NodeRemoved);
        }

        /// <summary>
        /// Adds event subscriptions to necessary events for any updated to be propagated accross codegen.
        /// </summary>
        public void Attach()
        {
            _node.PropertyChanged += new PropertyChangedEventHandler(_node_PropertyChanged);
            _children.NodeAdded += new System.EventHandler<ElementNodeEventArgs>(_children_NodeAdded);
            _children.NodeRemoved += new System.EventHandler<ElementNodeEventArgs>(_children_NodeRemoved);
        }

        private void _children_NodeRemoved(object sender, ElementNodeEventArgs e)
        {
            // Nodes with no project, such as branches built straight from a descriptor, change
            // without regenerating code.
            if (_ownerProject != null)
            {
                _ownerProject.RegenerateElementsCode();
            }
        }

        private void _children_NodeAdded(object sender, ElementNodeEventArgs e)
        {
            if (_ownerProject != null)
            {
                _ownerProject.RegenerateElementsCode();
            }
        }

        /// <summary>
        /// returns the associated NodeData of the first parent NodeData with a given NodeKind. Used mainly
        /// when dealing with Element kinds since we need to retrieve associated page/frame/region, if any.
        /// </summary>
        public T GetParentOfKind<T>(NodeKind kind)
        {
            ElementNode tmp = this;
            // Walks up starting from this node itself, so a node of the requested kind returns its
            // own data. The loop stops at the root when no ancestor matches and the method returns
            // default(T), for example null for a frame when the element has no frame above it.
            while (tmp.NodeData.Kind != (int) kind && tmp.Parent != null)
            {
                tmp = tmp.Parent;
            }
            if (tmp != null && tmp.NodeData.Kind == (int) kind)
                return (T) tmp.NodeData;
            else
                return default(T);
        }

        public ElementDescriptor GetElementDescriptor()
        {
            // Only element nodes can produce a descriptor. The page, frame and region come from
            // the ancestors, and the control type comes from the first shadowed descriptor, so at
            // least one shadow must exist or First() throws. The name and DOM state key are left
            // empty.
            if (_node.Kind == (int) NodeKind.Element)
            {
                return new ElementDescriptor(string.Empty, GetParentOfKind<PageUri>(NodeKind.Page),
                                             GetParentOfKind<Frame>(NodeKind.Frame),
                                             GetParentOfKind<Region>(NodeKind.Region), 
                                             ((FindParamElement)_node), 
                                             _shadowNodes.Keys.First().HtmlControlType,
											 string.Empty);
            }
            else
                throw new System.ArgumentException("Can't create an ElementDescriptor is NodeKind != Element");
        }

        public ElementNode Clone()
        {
            // Copies only the node data. Children, shadows and event subscriptions are not carried
            // over, and the descriptor is null. The parent is copied until AddChild sets a new
            // one.
            ElementNode node = new ElementNode(_node.Clone(), null);
            node.SetParent(_parent);
            return node;
        }

        public ElementNode AddChild(ElementNode node)
        {
            // The child takes this node's project and a depth one deeper. For example, a page
            // under the root (depth 0) gets 1, a frame under it gets 2, and an element under that
            // frame gets 3.
            _children.Add(node);
            node.SetParent(this);
			node.SetProject(_ownerProject);
            node.Depth = this._nodeDepth + 1;
            return node;
        }

        public int Depth
        {
            get { return _nodeDepth; }
            set { _nodeDepth = value; }
        }

        public INodeData NodeData
        {
            get { return _node; }
        }

        public string Name
        {
            get { return _node.FriendlyName; }
            set { _node.FriendlyName = value; }
        }

        public ElementNodeCollection Children
        {
            get { return _children; }
        }

        public Dictionary<ElementDescriptor, INodeData> Shadows
        {
            get { return _shadowNodes; }
        }

        public void AddShadow(INodeData node, ElementDescriptor descriptor)
        {
            // The shadow takes the master's name, so the descriptor's own node data carries the
            // name the tree settled on, such as a suffixed name from EnsureUniqueName.
            node.FriendlyName = this.Name;
            _shadowNodes.Add(descriptor, node);
        }

        public void SetParent(ElementNode parent)
        {
            this._parent = parent;
        }

        internal void SetProject(Project project)
        {
            _ownerProject = project;
        }

        internal Project OwnerProject
        {
			get { return _ownerProject; }
        }

        public void RemoveByDescriptor(ElementDescriptor descriptor)
        {
            // Removes this descriptor's shadow here and at every ancestor up to the root, because
            // a merged branch leaves a shadow at each level it passes through.
            if (_shadowNodes.ContainsKey(descriptor))
                _shadowNodes.Remove(descriptor);

            if (_parent != null)
            {
                _parent.RemoveByDescriptor(descriptor);
            }
        }

        public ElementNode Parent
        {
            get { return _parent; }
        }

        public void RemoveSelfIfNeeded()
        {
            // The root has no parent and is never pruned, which also ends the upward walk.
            if (this._parent == null)
                return;

            // A node no longer shadowed by any descriptor is taken out of its parent's children
            // and detached. The walk continues upward either way, so ancestors that have emptied
            // are pruned too.
            if (this._shadowNodes.Count == 0)
            {
                _parent.Children.Remove(this);
                Detach();
            }

            _parent.RemoveSelfIfNeeded();
        }

        void _node_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property named in the event is looked up on the master's runtime type, and that
            // same PropertyInfo sets the value on each shadow. Shadows must therefore be of a
            // compatible type.
            PropertyInfo pi = _node.GetType().GetProperty(e.PropertyName);
            object val = pi.GetValue(_node, null);

            foreach (ElementDescriptor desc in _shadowNodes.Keys)
            {
                pi.SetValue(_shadowNodes[desc], val, null);
                // Each shadowing descriptor must have an OwnerTest at this point. Renames are
                // reported to the test only for descriptors that are not independent.
                desc.OwnerTest.OnTestChanged();

                if (e.PropertyName.Equals("FriendlyName") && !desc.IsIndependent)
                    desc.OwnerTest.NotifyElementNameChange(desc);
            }

            if (_ownerProject != null)
            {
                _ownerProject.RegenerateElementsCode();
            }
        }

        public override bool Equals(object obj)
        {
            // Nodes are equal only when their data kinds match. Pages then compare with their own
            // Equals, and every other kind compares by GetUniqueKey.
            if (obj == null) return false;

            ElementNode objAsElementNode = obj as ElementNode;

            if (objAsElementNode == null ||
                objAsElementNode.NodeData == null ||
                this._node == null)
                return false;

            if (objAsElementNode.NodeData.Kind == this._node.Kind)
            {
                if (objAsElementNode.NodeData.Kind == (int) NodeKind.Page) 
                    return this.NodeData.Equals(objAsElementNode.NodeData);
                else
                    return objAsElementNode.NodeData.GetUniqueKey() == this._node.GetUniqueKey();
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the unique key, the same value that non-page nodes compare in Equals.
            return _node.GetUniqueKey().GetHashCode();
        }

        public override string ToString()
        {
            return _node.ToString();
        }

        internal static string EnsureFriendlyName(string friendlyName)
        {
            string retVal = friendlyName;

            // Names longer than 50 characters are cut to their first 50 before being made a valid
            // variable name. For example, a 72-character link text keeps characters 0 through 49.
            if (friendlyName.Length > MAX_FRIENDLYNAME_LENGTH)
                retVal = friendlyName.Substring(0, MAX_FRIENDLYNAME_LENGTH);

            return CodeGenerator.GetValidVariableName(retVal);
        }

        /// <summary>
        /// Get/Set whether this node desc is in error.
        ///  This is used for reporting errors with use in the canvas (currently).
        /// </summary>
        public bool InError { get; set; }

        /// <summary>
        /// Gets and sets the error details message for this node desc.
        ///  This is used for reporting errors with use in the canvas (currently).
        /// </summary>
        public string ErrorDetails { get; set; }

        /// <summary>
        /// info for UI designers (canvas) only.
        /// </summary>
        public object Container{ get; set;}
    }
}
