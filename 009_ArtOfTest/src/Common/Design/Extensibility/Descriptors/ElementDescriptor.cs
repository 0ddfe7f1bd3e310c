/*
 * Describes where a UI element lives: a page, an optional frame and region, a find expression, a
 * control type and a DOM state key, with the technology taken from the expression. GetBranch turns
 * these into a chain of ElementNode objects for searching and caches its root until ResetNode
 * clears it. The owner test and step are runtime links that are never serialized; OwnerStep
 * resolves itself lazily from the owner test and records the step's runtime id and order. Clone
 * deep-copies the descriptor by binary serialization and then re-attaches those links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using System.Runtime.Serialization.Formatters.Binary;


namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Two serialization paths apply: the data contract persists only the DataMember properties,
    /// while the binary formatter used by Clone copies every field not marked NonSerialized.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Serializable]
    [KnownType(typeof(Type))]
    public class ElementDescriptor : IExtensibleDataObject
    {
        #region index 2 private fields
        private string _ownerStepDescription;
        private INodeData _pageUri;
        private INodeData _frameInfo;
        private INodeData _region;
        private FindExpressionElement _expressionNode;
        
        /// <summary>
        /// Not a data member itself; it is persisted through HtmlControlTypeString as the type's
        /// full name.
        /// </summary>
        private Type _htmlControlType;
        private string _name;

        /// <summary>
        /// Left out of binary serialization, so a clone starts with no cached branch and builds its
        /// own on first use.
        /// </summary>
        [NonSerialized]
        private ElementNode _node;
        /// <summary>
        /// Runtime-only link; Clone copies it back by hand after deserializing.
        /// </summary>
        [NonSerialized]
        private Test _ownerTest;
        [NonSerialized]
        private AutomationStepBase _ownerStep;
        


        private bool _isIndependent;
        private string _domStateKey;

        /// <summary>
        /// Copied from the find expression when constructed, so later changes to the expression's
        /// technology are not seen here.
        /// </summary>
        private TechnologyType _technology;

        #endregion

        /// <summary>
        /// Holds unknown data-contract members for round-tripping; it is not carried into a binary
        /// clone.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;
        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set
            {
                _extensionDataObject = value;
            }
        }

        /// <summary>
        /// A live owner step's description takes precedence; the stored text is returned only when
        /// no owner step resolves.
        /// </summary>
        public string OwnerStepDescription
        {
            get
            {
                if (OwnerStep != null)
                {
                    return OwnerStep.CustomOrNormalDescription;
                }
                return _ownerStepDescription;
            }
            set
            {
                _ownerStepDescription = value;
            }
        }
        /// <summary>
        /// These keep the last non-null step's values, because assigning a null step does not clear
        /// them.
        /// </summary>
        public Guid OwnerStepRuntimeId { get; set; }
        public Int32 OwnerStepOrder { get; set; }

        public ElementDescriptor()
        {
        }

        /// <summary>
        /// Construct with default control type
        /// </summary>
        /// <param name="name"></param>
        /// <param name="page"></param>
        /// <param name="frame"></param>
        /// <param name="region"></param>
        /// <param name="findExprElement"></param>
        /// <param name="controlType"></param>
        public ElementDescriptor(string name, INodeData page, INodeData frame, INodeData region,
           FindExpressionElement findExprElement, Type controlType, string domStateKey)
        {
            _name = name;
            _pageUri = page;
            _frameInfo = frame;
            _region = region;
            _expressionNode = findExprElement;
            _htmlControlType = controlType;
            _domStateKey = domStateKey;
            // findExprElement must be non-null, since its technology type is read here.
            _technology = findExprElement.TechnologyType;
        }

        /// <summary>
        /// Reorders the arguments to match the public constructor (region comes first here) and
        /// leaves the control type null.
        /// </summary>
        internal ElementDescriptor(string name, INodeData region, INodeData page, INodeData frame,
           FindExpressionElement findExprElement, string controlTypeString, bool isIndependent, string domStateKey)
            : this(name, page, frame, region, findExprElement, null, domStateKey)
        {
            this.IsIndependent = isIndependent;
        }
        /// <summary>
        /// Construct with a specifc control type
        /// </summary>
        public ElementDescriptor(string name, INodeData page, INodeData frame,
           FindExpressionElement findExprElement, Type customType)
        {
            _name = name;
            _pageUri = page;
            _frameInfo = frame;
            // This constructor never sets a region and uses an empty DOM state key.
            _region = null;
            _expressionNode = findExprElement;
            _htmlControlType = customType;
            _domStateKey = string.Empty;
            
            _technology = findExprElement.TechnologyType;
        }

        /// <summary>
        /// Call after changing page, frame, region or expression, otherwise GetBranch keeps
        /// returning the old cached chain.
        /// </summary>
        internal void ResetNode()
        {
            _node = null;
        }

        /// <summary>
        /// Get or create the ElementNode branch which is intended for searching
        /// </summary>
        /// <returns></returns>
        internal ElementNode GetBranch()
        {
            // The chain is built only once; later field changes are ignored until ResetNode clears
            // the cache.
            if (_node == null)
            {
                // The page is the root; a frame and then a region are each appended as a child and
                // become the new tail. For example, a page and a region with no frame give page →
                // region → element.
                var firstNode = new ElementNode(_pageUri, this);
                var lastNode = firstNode;

                if (_frameInfo != null)
                    lastNode = lastNode.AddChild(new ElementNode(_frameInfo, this));

                if (_region != null)
                    lastNode = lastNode.AddChild(new ElementNode(_region, this));

                // A visual test model node, and a placeholder element (of no page yet), replace the
                // whole page/frame/region chain with a single node built from the expression.
                if (_expressionNode.Kind == ProjectModelNodeKind.VisualTestModelNode || _expressionNode.Kind == (int)NodeKindSpecial.DummyElements)
                {
                    firstNode = new ElementNode(_expressionNode, this);
                }
                else
                {
                    // Update: add wrapping logic for hybird and display-only
                    //
                    if (TechnologyType == TechnologyType.Hybrid)
                    {
                        //
                        // wrap up the hybird element by a silverlight element
                        //
                        var pairs = new List<KeyValuePair<TechnologyType, IFindExpression>>();

                        // use silverlight find
                        pairs.Add(this._expressionNode.FindExpressions[0]);

                        // Used as the container name unless the expression supplies one.
                        string containerName = "SilverlightApp";

                        if (this._expressionNode.ContainerName != null)
                        {
                            containerName = this._expressionNode.ContainerName;
                        }

                        // create find expression for silverlight app
                        var findNode = new FindExpressionElement(pairs, containerName,
                            TechnologyType.Silverlight, ProjectModelNodeKind.ElementNode);

                        // create descriptor for silverlight
                        var ed = new ElementDescriptor(
                            containerName, this.PageUri, this.Frame, findNode, typeof(HtmlControl));

                        // copy UI context
                        ed.OwnerTest = this.OwnerTest;
                        // The wrapper descriptor shares this descriptor's UI context, so its own
                        // owner-step lookup resolves the same way.
                        ed.OwnerStep = this.OwnerStep;
                        ed.IsIndependent = this.IsIndependent;

                        // The Silverlight container becomes the new tail and the hybrid element is
                        // placed under it, giving page → [frame] → [region] → container → element.
                        lastNode = lastNode.AddChild(new ElementNode(findNode, ed));

                        lastNode.AddChild(new ElementNode(_expressionNode, this));
                    }
                    else if (TechnologyType == TechnologyType.Aut)
                    {
                        lastNode = lastNode.AddChild(new ElementNode(_expressionNode, this));
                    }
                    else
                    {
                        // Any other technology places the element directly under the page, frame
                        // or region tail.
                        lastNode.AddChild(new ElementNode(_expressionNode, this));
                    }
                }
                // The root of the chain is cached and returned, not the element leaf.
                _node = firstNode;
            }
            
            return _node;
        }

        /// <summary>
        /// Create a clone of this element with an empty name
        /// </summary>
        /// <returns></returns>
        internal ElementDescriptor Clone()
        {
            // The binary round trip deep-copies the page, frame, region and expression, so the
            // clone shares none of them with this instance; serialization throws if any of them is
            // not serializable.
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, this);
            stream.Position = 0;
            ElementDescriptor des = (ElementDescriptor)formatter.Deserialize(stream);
            // The clone's name is cleared, as the summary states.
            des.Name = "";
            // Owner links are NonSerialized, so they are restored here.
            des.OwnerStep = _ownerStep;
            des.OwnerTest = _ownerTest;
            stream.Dispose();
            return des;
        }

        #region index 3 private fields (and attributes)

        /// <summary>
        /// Set by descriptor when deserialized or created in the UI
        /// </summary>
        internal Test OwnerTest
        {
            get
            {
                return _ownerTest;
            }
            set
            {
                _ownerTest = value;
            }
        }

        /// <summary>
        /// Set by descriptor when deserialized or created in the UI
        /// </summary>
        public AutomationStepBase OwnerStep
        {
            get
            {
                // The step is looked up only when none is cached, a test is known and the
                // descriptor is not independent; if the lookup yields null, it is tried again on
                // the next read.
                if (_ownerStep == null
                    && _ownerTest != null && !IsIndependent)
                {
                    UpdateOwnerStep(this.GetTestStepFromDescriptor());
                }
                return _ownerStep;
            }
            set
            {
                UpdateOwnerStep(value);
            }
        }

        /// <summary>
        /// A non-null step also stamps its runtime id and order, so they survive after the runtime
        /// link is lost in serialization.
        /// </summary>
        private void UpdateOwnerStep(AutomationStepBase value)
        {
            _ownerStep = value;

            if (_ownerStep != null)
            {
                this.OwnerStepRuntimeId = _ownerStep.RunTimeId;
                this.OwnerStepOrder = _ownerStep.Order;
            }
        }

        public bool HasRegion
        {
            get { return _region != null; }
        }

        public bool HasFrame
        {
            get { return _frameInfo != null; }
        }

        /// <summary>
        /// Clone sets this to an empty string.
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [DataMember(Name = "Region")]
        public INodeData Region
        {
            get
            {
                return _region;
            }
            set
            {
                _region = value;
            }
        }

        [DataMember(Name = "Page")]
        public INodeData PageUri
        {
            get
            {
                return _pageUri;
            }
            set
            {
                _pageUri = value;
            }
        }

        [DataMember(Name = "Frame")]
        public INodeData Frame
        {
            get
            {
                return _frameInfo;
            }
            set
            {
                _frameInfo = value;
            }
        }

        [DataMember(Name = "FindExpression")]
        [Browsable(false)]
        public FindExpressionElement FindExpressionInfo
        {
            get
            {
                return _expressionNode;
            }
            set
            {
                _expressionNode = value;
            }
        }

        public Type HtmlControlType
        {
            get
            {
                return _htmlControlType;
            }
            set
            {
                _htmlControlType = value;
            }
        }

        /// <summary>
        /// A null control type is written as "System.Object", so it reads back as that name rather
        /// than as null.
        /// </summary>
        [DataMember(Name = "HtmlControlType")]
        public string HtmlControlTypeString
        {
            get
            {
                if (_htmlControlType != null)
                    return _htmlControlType.FullName;

                return typeof(object).FullName;
            }
            set
            {
                _htmlControlType = SerializationUtils.TryGetType(value);
                if (_htmlControlType == null)
                {
                    // An unresolvable type name aborts the deserialization of this descriptor.
                    throw new TypeNotFoundException(string.Format("Unable to resolve type '{0}'", value));
                }
            }
        }

        /// <summary>
        /// When true, OwnerStep never resolves itself from the owner test.
        /// </summary>
        [DataMember(Name = "IsIndependent")]
        public bool IsIndependent
        {
            get
            {
                return _isIndependent;
            }
            set
            {
                _isIndependent = value;
            }
        }

        [DataMember(Name = "DomStateKey")]
        public string DomStateKey
        {
            get
            {
                return _domStateKey;
            }
            set
            {
                _domStateKey = value;
            }
        }

        [DataMember(Name = "TechnologyType")]
        public TechnologyType TechnologyType
        {
            get
            {
                return _technology;
            }
            internal set
            {
                _technology = value;
            }
        }

        /// <summary>
        /// Always written as 200; the empty private setter lets deserialization accept the member
        /// and discard its value.
        /// </summary>
        [DataMember(Name = "Version")]
        internal Int32 Version
        {
            get { return 200; }
            private set { }
        }

        #endregion

        public override string ToString()
        {
            // A visual test model branch shows only the expression's name. This check uses the
            // cached node, so it has no effect before GetBranch has run.
            if (_node != null && _node.NodeData.Kind == ProjectModelNodeKind.VisualTestModelNode)
            {
                return _expressionNode.FriendlyName;
            }

            StringBuilder sb = new StringBuilder();
            // Builds a slash path: page "Home", region "Nav" and expression "Btn" give
            // "/Home/Nav/Btn", and with no frame or region the result is "/Home/Btn". The page
            // must be non-null.
            sb.Append('/');
            sb.Append(_pageUri.FriendlyName);
            sb.Append('/');
            if (_frameInfo != null)
            {
                sb.Append(_frameInfo.FriendlyName);
                sb.Append('/');
            }
            if (_region != null)
            {
                sb.Append(_region.FriendlyName);
                sb.Append('/');
            }
            sb.Append(_expressionNode.FriendlyName);
            return sb.ToString();
        }
    }
}
