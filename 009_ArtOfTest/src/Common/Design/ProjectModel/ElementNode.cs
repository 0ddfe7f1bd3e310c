using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// One node of the element repository tree. Several element descriptors can share a node, and
    /// each one keeps its own copy of the node data in the shadow map, so edits made to the shared
    /// data are copied out to every shadow.
    /// </summary>
    public class ElementNode
    {
        /// <summary>
        /// EnsureFriendlyName trims a friendly name longer than this many characters before
        /// sanitizing it.
        /// </summary>
        public const int MAX_FRIENDLYNAME_LENGTH = 30;

        /// <summary>
        /// A property change sets this flag. Clone copies it, and IsDirty can clear it.
        /// </summary>
        [NonSerialized]
        private bool _isDirty;
        private INodeData _node;
        private ElementNode _parent;
        /// <summary>
        /// Each descriptor that refers to this node is a key here, and its value is that
        /// descriptor's own node data. When the map is empty, RemoveSelfIfNeeded takes the node out
        /// of its parent.
        /// </summary>
        private Dictionary<ElementDescriptor, INodeData> _shadowNodes;
        private ElementNodeCollection _children;
        private int _nodeDepth;

        private ElementDescriptor _descriptor;
        private Project _ownerProject;
        private CodeExpression _variableRef;
        private Type _nodeType;

        public event EventHandler<ElementNodeEventArgs> ReplaceNode;

        /// <summary>
        /// Constructs an element node based on the given node data.
        /// </summary>
        /// <param name="node">The node data to use</param>
        /// <param name="descriptor">The descriptor that created this node</param>
        public ElementNode(INodeData node, ElementDescriptor descriptor)
            : this()
        {
            _node = node;
            _descriptor = descriptor;
            _nodeType = descriptor.HtmlControlType;
            // Find expression data records the control type taken from the descriptor, so the data
            // and the node agree on the type.
            if (node is FindExpressionElement)
            {
                ((FindExpressionElement)node).ControlType = _nodeType;
            }
        }

        /// <summary>
        /// Used internally to construct a node.
        /// </summary>
        private ElementNode()
        {
            // The private constructor leaves _node null and does not attach events. Callers set
            // the node data and call Attach themselves.
            _shadowNodes = new Dictionary<ElementDescriptor, INodeData>();
            _children = new ElementNodeCollection();
        }

        /// <summary>
        /// Detaches the current node and its children from the the node data event
        /// </summary>
        public void Detach()
        {
            // Unsubscribing a handler that is not subscribed does nothing, so calling Detach twice
            // is harmless.
            _node.PropertyChanged -= _node_PropertyChanged;
            _children.NodeAdded -= _children_NodeAdded;
            _children.NodeRemoved -= _children_NodeRemoved;
        }

        /// <summary>
        /// Detaches the node and its children plus the node data event
        /// </summary>
        internal void DetachRecursive()
        {
            Detach();
            // This reaches only the direct children. Grandchildren keep their handlers.
            foreach (ElementNode node in _children)
            {
                node.Detach();
            }
        }

        /// <summary>
        /// Attaches the current node and its children from the the node data event
        /// </summary>
        public void Attach()
        {
            // Calling Attach twice subscribes each handler twice, and every change then
            // regenerates code twice. Pair each Attach with a Detach.
            _node.PropertyChanged += _node_PropertyChanged;
            _children.NodeAdded += _children_NodeAdded;
            _children.NodeRemoved += _children_NodeRemoved;
        }

        /// <summary>
        /// Attaches the node and its children plus the node data event
        /// </summary>
        internal void AttachRecursive()
        {
            Attach();
            foreach (ElementNode node in _children)
            {
                node.Attach();
            }
        }

        /// <summary>
        /// Adding or removing a child rebuilds the element code. Nodes with no owner project skip
        /// the rebuild.
        /// </summary>
        private void _children_NodeRemoved(object sender, ElementNodeEventArgs e)
        {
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
        /// Returns the first parent data of specific kind by navigating this node parents.
        /// </summary>
        /// <typeparam name="T">The data type</typeparam>
        /// <param name="kind">The NodeKind to retrive its data</param>
        /// <returns></returns>
        public T GetParentOfKind<T>(int kind)
        {
            ElementNode node = this;
            // The search starts at this node, so a node of the requested kind returns itself. The
            // loop stops at the root if no ancestor matches.
            while (node.NodeData.Kind != kind && node.Parent != null)
            {
                node = node.Parent;
            }

            // If no node of the kind is found, the result is default(T), which is null for
            // reference types.
            if (node != null && node.NodeData.Kind == kind)
                return (T)node.NodeData;
            else
                return default(T);
        }

        /// <summary>
        /// Returns the first parent data of specific kind by navigating this node parents.
        /// </summary>
        /// <typeparam name="T">The data type</typeparam>
        /// <param name="kind">The NodeKind to retrive its data</param>
        /// <returns></returns>
        public ElementNode GetParentElementOfKind<T>(int kind)
        {
            ElementNode node = this;
            while (node.NodeData.Kind != kind && node.Parent != null)
            {
                node = node.Parent;
            }

            if (node != null && node.NodeData.Kind == kind)
                return node;
            else
                return null;
        }

        /// <summary>
        /// Clones the current element node
        /// </summary>
        /// <returns></returns>
        public ElementNode Clone()
        {
            // The clone gets the same parent but is not added to that parent's children. It has no
            // shadows, no children and no project, and no events are attached to it.
            ElementNode node = new ElementNode(_node.Clone(), _descriptor);

            node.SetParent(_parent);
            node.IsDirty = IsDirty;
            return node;
        }

        /// <summary>
        /// Adds a node to this node children and returns the added node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public ElementNode AddChild(ElementNode node)
        {
            // The child is added before its parent, project and depth are set, so NodeAdded
            // handlers see the old values.
            _children.Add(node);
            node.SetParent(this);
            node.SetProject(_ownerProject);
            // Depth is set only on the node itself. The node's existing children keep the depths
            // they had.
            node.Depth = _nodeDepth + 1;
            return node;
        }

        //Returns the newly added node
        public ElementNode InsertChild(int index, ElementNode node)
        {
            _children.Insert(index, node);
            node.SetParent(this);
            node.SetProject(_ownerProject);
            node.Depth = _nodeDepth + 1;

            return node;
        }

        /// <summary>
        /// Adds a shadow data to this node to make it represent more than one element
        /// We do not allow duplicate TargetElements (i.e. two targets with the same name, although
        /// can mean more than one element)
        /// </summary>
        /// <param name="node"></param>
        /// <param name="descriptor"></param>
        public void AddShadow(INodeData node, ElementDescriptor descriptor)
        {
            // Every shadow takes this node's name, so all merged references share a single
            // friendly name.
            if (node.FriendlyName != Name)
                node.FriendlyName = Name;

            // refresh HtmlControlType on merged targets
            if (IsTargetElement(this))
            {
                // The node type can only move toward a more derived type. For example, a node
                // typed as a base control that merges a descriptor for a derived control becomes
                // the derived type. A descriptor with an unrelated or less derived type leaves the
                // node type as it is.
                if (_nodeType == null)
                {
                    _nodeType = descriptor.HtmlControlType;
                }
                else if (_nodeType != descriptor.HtmlControlType)
                {
                    if (_nodeType.IsAssignableFrom(descriptor.HtmlControlType))
                    {
                        _nodeType = descriptor.HtmlControlType;

                        // This runs only when the type narrows, and it assumes the node has an
                        // owner project.
                        this.OwnerProject.RegenerateElementsCode();
                    }
                }
            }

            // When two page URIs match in either direction, this node's data is copied onto the
            // incoming data.
            if (node is PageUri && NodeData is PageUri)
            {
                if (node.Match(NodeData) || NodeData.Match(node))
                {
                    // give this node any new aditions from the added node
                    NodeData.CopyTo(node);
                }
            }

            // If a descriptor is added again, the first node data stays registered and the new
            // data is ignored.
            if (!_shadowNodes.ContainsKey(descriptor))
                _shadowNodes.Add(descriptor, node);
        }

        public void SetParent(ElementNode parent)
        {
            _parent = parent;
        }

        internal void SetProject(Project project)
        {
            _ownerProject = project;
        }

        /// <summary>
        /// Removes the descriptor from this node and from every ancestor. If the descriptor that
        /// owns this node goes away, the node switches to the data and descriptor of any remaining
        /// shadow, moving its event subscription to that data.
        /// </summary>
        public void RemoveByDescriptor(ElementDescriptor descriptor)
        {
            if (_shadowNodes.ContainsKey(descriptor))
            {
                _shadowNodes.Remove(descriptor);
                var keyValuePair = _shadowNodes.FirstOrDefault();
                if (_shadowNodes.Count > 0 && AssociatedDescriptor != keyValuePair.Key)
                {
                    _descriptor = keyValuePair.Key;
                    Detach();
                    _node = keyValuePair.Value;
                    Attach();
                }
            }
            if (_parent != null)
            {
                _parent.RemoveByDescriptor(descriptor);
            }
        }

        /// <summary>
        /// Works upward from this node, unlinking each node that has no shadows left. It stops at
        /// the root, which has no parent, and at the dummy elements root.
        /// </summary>
        public void RemoveSelfIfNeeded()
        {
            if (_parent == null)
            {
                return;
            }
            if (NodeData.Kind == (int)NodeKindSpecial.DummyElementsRoot)
            {
                return;
            }
            if (_shadowNodes.Count == 0)
            {
                // Removing the child raises NodeRemoved on the parent, so the code is regenerated
                // for each node removed.
                _parent.Children.Remove(this);
                Detach();
            }
            _parent.RemoveSelfIfNeeded();
        }

        public ElementDescriptor GetElementDescriptor()
        {
            if (NodeData.Kind == (int)NodeKind.Find ||
                NodeData.Kind == (int)NodeKind.TargetElement ||
                NodeData.Kind == (int)NodeKind.XPath ||
                NodeData.Kind == (int)NodeKindSpecial.DummyElements)
            {
                // For WPF elements the window and WPF frame take the places that the page URI and
                // page hold for HTML elements.
                if ((NodeData as FindExpressionElement).TechnologyType == TechnologyType.WPF)
                {
                    return new ElementDescriptor("", GetParentOfKind<INodeData>((int)NodeKind.WPFWindow),
                                                        GetParentOfKind<INodeData>((int)NodeKind.WPFFrame), 
                                                        GetParentOfKind<INodeData>((int)NodeKind.FrameSetFrame),
                                                        (FindExpressionElement)NodeData,
                                                        _nodeType,
                                                        string.Empty);
                }
                return new ElementDescriptor("", GetParentOfKind<INodeData>((int)NodeKind.PageUri),
                                                    GetParentOfKind<INodeData>((int)NodeKind.Page),
                                                    GetParentOfKind<INodeData>((int)NodeKind.FrameSetFrame),
                                                    (FindExpressionElement)NodeData,
                                                    _nodeType,
                                                    string.Empty);
            }
            else
            {
                // Only find, target, XPath and dummy element nodes can produce a descriptor.
                throw new ArgumentException("Can't create an ElementDescriptor is NodeKind != Element");
            }
        }

        /// <summary>
        /// Marks the descriptor independent here and in every ancestor. The descriptor is removed
        /// and added again, and the chain stops at the first node that does not hold it. A holder
        /// without a parent fails when the call is passed up.
        /// </summary>
        public void SetIndependent(ElementDescriptor descriptor)
        {
            if (_shadowNodes.Keys.Contains(descriptor))
            {
                INodeData node = _shadowNodes[descriptor];
                _shadowNodes.Remove(descriptor);
                // Independent descriptors do not receive friendly name change notices and are left
                // out of FindAssociatedDescriptors.
                descriptor.IsIndependent = true;
                _shadowNodes.Add(descriptor, node);
                _parent.SetIndependent(descriptor);
            }
        }

        public void OnReplaceNode(object sender, ElementNodeEventArgs args)
        {
            if (ReplaceNode != null)
                ReplaceNode(sender, args);
        }
        #region Event Handlers and Overrides

        /// <summary>
        /// Copies the changed property from the node data to every shadow by reflection, marks each
        /// branch and its owning test dirty, and then regenerates code. The property name must be a
        /// public property of the runtime data type.
        /// </summary>
        private void _node_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _isDirty = true;
            PropertyInfo pi = _node.GetType().GetProperty(e.PropertyName);

            object value = pi.GetValue(_node, null);
            foreach (ElementDescriptor descrptor in _shadowNodes.Keys)
            {
                descrptor.GetBranch().IsDirty = true;

                LightTest lighttest = null;
                if (descrptor.OwnerTest != null)
                {
                    descrptor.OwnerTest.OnTestChanged();
                    lighttest = descrptor.OwnerTest.GetLightTestByTest();
                }
                else
                {
                    lighttest = descrptor.GetLightTestFromDescriptor();
                }

                pi.SetValue(_shadowNodes[descrptor], value, null);
                if (lighttest != null)
                {
                    lighttest.IsDirty = true;
                }

                if (e.PropertyName.Equals("ControlType"))
                {
                    // A control type change is also written back to each descriptor and its
                    // branch, so the type stays in step.
                    descrptor.HtmlControlType = value as Type; ;
                    descrptor.GetBranch().NodeType = value as Type;
                }

                // if the property name is a friendly name notify the owner test of the name change.
                if (descrptor.OwnerTest != null && e.PropertyName.Equals("FriendlyName") && !descrptor.IsIndependent)
                {
                    descrptor.OwnerTest.NotifyElementNameChange(descrptor);
                }
            }
            // When a Find node is renamed, every find expression child gets the new name as its
            // container name.
            if (NodeData.Kind == (int)NodeKind.Find && string.Equals("FriendlyName", e.PropertyName))
            {
                foreach (ElementNode element in this.Children)
                {
                    if (element.NodeData is FindExpressionElement)
                    {
                        ((FindExpressionElement)element.NodeData).ContainerName = value as string;
                    }
                }
            }
            if (_ownerProject != null)
            {
                _ownerProject.RegenerateElementsCode();
            }
        }

        /// <summary>
        /// Nodes are equal when they are of the same kind and the data matches in this node's
        /// direction. Target nodes must also have types that are the same or related by assignment,
        /// so Equals may not be symmetric.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            ElementNode node = obj as ElementNode;

            if (node == null || node.NodeData == null || _node == null) return false;

            if (node.NodeData.Kind == _node.Kind)
            {
                bool isEqual = _node.Match(node.NodeData);

                //returns true if we are working with TargetElements
                // and one of the nodes is assignable from the other
                if (IsTargetElement(this))
                {
                    isEqual = isEqual && AreNodesAssignableFromEachOther(this, node);
                }

                return isEqual;
            }

            return false;
        }

        /// <summary>
        /// The hash uses only the unique key of the data, so equal nodes need the same key for
        /// dictionaries and sets to work.
        /// </summary>
        public override int GetHashCode()
        {
            return _node.GetUniqueKey().GetHashCode();
        }
        #endregion

        /// <summary>
        /// Gets/Sets the dirty state of the node signifying if it has changed
        /// since the last save operation.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        public ElementDescriptor AssociatedDescriptor
        {
            get
            {
                return _descriptor;
            }
        }

        public Dictionary<ElementDescriptor, INodeData> Shadows
        {
            // This is the live map, not a copy. Changing it bypasses the rules in AddShadow.
            get { return _shadowNodes; }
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

        /// <summary>
        /// Gets/Sets the FriendlyName property of the node data this node is associated with.
        /// </summary>
        public string Name
        {
            get { return _node.FriendlyName; }
            set { _node.FriendlyName = value; }
        }

        public ElementNodeCollection Children
        {
            get { return _children; }
        }

        public ElementNode Parent
        {
            get { return _parent; }
        }

        internal Project OwnerProject
        {
            get { return _ownerProject; }
        }

        /// <summary>
        /// Currently used by validation tool
        /// </summary>
        public bool InError { get; set; }
        public string ErrorDetails { get; set; }
        public object Container { get; set; }

        public override string ToString()
        {
            return _node.ToString();
        }


        [System.ComponentModel.Browsable(false)]
        public CodeExpression VariableReference
        {
            get { return _variableRef; }
            set { _variableRef = value; }
        }

        public Type NodeType
        {
            get { return _nodeType; }
            set { _nodeType = value; }
        }

        /// <summary>
        /// Makes sure the new FriendlyName is not longer than the MAX_FRIENDLYNAME_LENGTH
        /// </summary>
        /// <param name="friendlyName">The new friendly name of the node</param>
        internal static string EnsureFriendlyName(string friendlyName)
        {
            string newFriendlyName = friendlyName;
            if (friendlyName.Length > MAX_FRIENDLYNAME_LENGTH)
            {
                newFriendlyName = StringUtils.SmartTrim(friendlyName, MAX_FRIENDLYNAME_LENGTH);
            }
            return StringUtils.SanitizeString(newFriendlyName);
        }

        internal static bool IsTargetElement(ElementNode node)
        {
            return (node.NodeData.Kind == (int)NodeKind.TargetElement ||
                    node.NodeData.Kind == (int)NodeKind.XPath);
        }

        /// <summary>
        /// Used for structural nodes such as the root and the dummy elements container. The node
        /// has no descriptor, so _nodeType is null and no events are attached.
        /// </summary>
        internal static ElementNode CreateNodeNoDescriptor(INodeData data)
        {
            return new ElementNode()
            {
                _node = data,
                _descriptor = null
            };
        }

        internal static bool AreNodesAssignableFromEachOther(ElementNode node1, ElementNode node2)
        {
            if (node1.NodeType == node2.NodeType)
            {
                return true;
            }

            // When exactly one type is null, the answer is no. When both are null, the equality
            // check above has already returned true.
            if (node1.NodeType == null || node2.NodeType == null)
            {
                // cannot say anything on these nodes at this point
                return false;
            }

            if (node1.NodeType.IsAssignableFrom(node2.NodeType))
            {
                return true;
            }

            if (node2.NodeType.IsAssignableFrom(node1.NodeType))
            {
                return true;
            }

            return false;
        }
    }
}
