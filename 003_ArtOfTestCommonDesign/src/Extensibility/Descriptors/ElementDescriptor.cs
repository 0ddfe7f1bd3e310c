/*
 * Describes where one UI element lives as a path: a page, an optional frame, an optional region
 * and a final find expression. It also holds the control type the element maps to, its technology
 * and a DOM state key. GetBranch turns that path into a chain of ElementNode objects and caches it
 * until ResetNode clears it. The descriptor is saved through the data contract on its DataMember
 * properties, while Clone copies it through a binary round trip of its fields. Owner test and step
 * are in neither form: Clone sets them again itself, and a loaded descriptor has them null until
 * someone assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ServiceModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.BackwardsCompatibility;

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [KnownType(typeof(Type))]
    public class ElementDescriptor : IExtensibleDataObject
    {
        #region FIELDS
        /// <summary>
        /// These three path parts feed GetBranch and ToString. A null frame or region means that
        /// level is skipped, but ToString reads the page without a null check.
        /// </summary>
        private INodeData _pageUri;
        private INodeData _frameInfo;
        private INodeData _region;
        /// <summary>
        /// Left out of binary clones, though the data contract still writes and reads it through
        /// FindInfo.
        /// </summary>
        [NonSerialized]
        [Obsolete("Please use FindExpressions instead")]
        private IFindParamElement _findParamElement;
        private FindExpressionElement _expressionNode;
        private Type _htmlControlType;
        private string _name;

        /// <summary>
        /// Cached root of the chain GetBranch builds; kept out of binary clones so a copy builds
        /// its own.
        /// </summary>
        [NonSerialized]
        private ElementNode _node;
        [NonSerialized]
        private TestBase _ownerTest;
        [NonSerialized]
        private AutomationStepBase _ownerStep;

        private bool _isIndependent;
        private string _domStateKey;
        private TechnologyType _technology;

        /// <summary>
        /// Holds data contract members that were read during loading but are unknown here, so they
        /// can be written back out; a binary Clone drops it.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;
        #endregion

        #region CTOR
        public ElementDescriptor()
        {
        }

        /// <summary>
        /// findExprElement must not be null, because its TechnologyType is read here to set the
        /// descriptor's technology.
        /// </summary>
        public ElementDescriptor(string name, INodeData page, INodeData frame, INodeData region, 
                            FindExpressionElement findExprElement, Type controlType,
                            string domStateKey)
        {
            _name = name;
            _pageUri = page;
            _frameInfo = frame;
            _region = region;
            _expressionNode = findExprElement;
            _htmlControlType = controlType;
            _domStateKey = domStateKey;
            _technology = findExprElement.TechnologyType;
        }

        /// <summary>
        /// Takes region before page and frame, then passes them to the main constructor in page,
        /// frame, region order. The control type arrives as a name and is resolved by
        /// HtmlControlTypeString, which throws TypeNotFoundException when the name can't be
        /// resolved.
        /// </summary>
        internal ElementDescriptor(string name, INodeData region, INodeData page, INodeData frame, 
                                FindExpressionElement findExprElement, string controlTypeString, 
                                bool isIndependent, string domStateKey)
            : this(name, page, frame, region, findExprElement, (Type)null, domStateKey)
        {
            this.HtmlControlTypeString = controlTypeString;
            this.IsIndependent = isIndependent;
        }

        /// <summary>
        /// Builds a descriptor with no region and an empty DOM state key; GetBranch uses this form
        /// for the Silverlight container node.
        /// </summary>
        public ElementDescriptor(string name, INodeData page, INodeData frame, FindExpressionElement findExprElement, Type customType)
        {
            _name = name;
            _pageUri = page;
            _frameInfo = frame;
            _region = null;
            _expressionNode = findExprElement;
            _htmlControlType = customType;
            _domStateKey = string.Empty;
            _technology = findExprElement.TechnologyType;
        }
        #endregion

        #region INTERNAL
        /// <summary>
        /// Clears the cache so the next GetBranch call rebuilds from the current page, frame,
        /// region and expression. Call it after changing any of these, because GetBranch never
        /// compares them against the cached chain.
        /// </summary>
        internal void ResetNode()
        {
            _node = null;
        }

        internal ElementNode GetBranch()
        {
            // The chain is built once and then reused until ResetNode clears it.
            if (_node == null)
            {
                // current tracks the deepest node so far, so each optional level nests under the
                // one before it. A page, a region, no frame and an Html expression give page >
                // region > element.
                ElementNode pageNode = new ElementNode(_pageUri, this);
                ElementNode current = pageNode;

                if (_frameInfo != null)
                {
                    current = current.AddChild(new ElementNode(_frameInfo, this));
                }

                if (_region != null)
                {
                    current = current.AddChild(new ElementNode(_region, this));
                }

                // Silverlight elements get an extra Html-level container node between the path and
                // the element, built from the first of the element's find expressions.
                if(TechnologyType == TechnologyType.Silverlight)
                {
                    List<KeyValuePair<TechnologyType, IFindExpression>> exprInfoList =
                        new List<KeyValuePair<TechnologyType, IFindExpression>>();
                    exprInfoList.Add(_expressionNode.FindExpressions[0]);
                    var containerName = "SilverlightApp"; 
                    if (_expressionNode.ContainerName != null)
                        containerName = _expressionNode.ContainerName;

                    FindExpressionElement silverlightRoot = 
                                            new FindExpressionElement(exprInfoList,
                                                                      containerName, 
                                                                      TechnologyType.Html, 
                                                                      6);
                    // The container gets its own descriptor that shares the page, frame, owners
                    // and IsIndependent, so its node carries the same context as the element's
                    // node.
                    var desc = new ElementDescriptor(containerName, PageUri, Frame, silverlightRoot, typeof(object));
                    desc.OwnerTest = OwnerTest;
                    desc.OwnerStep = OwnerStep;
                    desc.IsIndependent = IsIndependent;

                    current = current.AddChild(new ElementNode(silverlightRoot, desc));

                    // The element hangs under the container, giving page > [frame] > [region] >
                    // container > element.
                    current.AddChild(new ElementNode(_expressionNode, this));
                }
                else if(TechnologyType == TechnologyType.JTwo)
                {
                    current = current.AddChild(new ElementNode(_expressionNode, this));
                }
                else
                {
                    // For any other technology the element node goes directly under the deepest
                    // path node.
                    current.AddChild(new ElementNode(_expressionNode, this)); ;
                }

                // The cache holds the root page node, not the leaf; callers walk down the chain to
                // reach the element.
                _node = pageNode;
            }

            return _node;
        }

        /// <summary>
        /// Copies the descriptor through a binary serialize and deserialize in memory. Every field
        /// not marked NonSerialized is copied, including the control Type. The copy comes back with
        /// no cached branch, no FindInfo and no extension data.
        /// </summary>
        internal ElementDescriptor Clone()
        {
            MemoryStream ms = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            bf.Serialize(ms, this);
            ms.Position = 0;

            ElementDescriptor copy = (ElementDescriptor)bf.Deserialize(ms);
            // The copy's name is cleared to an empty string. The owners are set back by hand
            // because NonSerialized dropped them.
            copy.Name = "";
            copy.OwnerStep = _ownerStep;
            copy.OwnerTest = _ownerTest;
            ms.Dispose();

            return copy;
        }
        #endregion

        #region PUBLIC MEMBERS
        internal TestBase OwnerTest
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

        public AutomationStepBase OwnerStep
        {
            get { return _ownerStep; }
            set { _ownerStep = value; }
        }

        public bool HasRegion
        {
            get { return _region != null; }
        }

        public bool HasFrame
        {
            get { return _frameInfo != null; }
        }

        [DataMember(Name = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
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
            get { return _pageUri; }
            set { _pageUri = value; }
        }

        [DataMember(Name = "Frame")]
        public INodeData Frame
        {
            get { return _frameInfo; }
            set { _frameInfo = value; }
        }

        [Browsable(false)]
        [Obsolete("Please use FindExpressions instead of FindParams")]
        [DataMember(Name = "FindInfo")]
        public IFindParamElement FindInfo
        {
            get { return _findParamElement; }
            set { _findParamElement = value; }
        }

        [DataMember(Name = "FindExpression")]
        [Browsable(false)]
        public FindExpressionElement FindExpressionInfo
        {
            get { return _expressionNode; }
            set { _expressionNode = value; }
        }

        public Type HtmlControlType
        {
            get { return _htmlControlType; }
            set { _htmlControlType = value; }
        }

        /// <summary>
        /// Serialized form of HtmlControlType. A null type is written as System.Object's full name,
        /// so reading it back gives object, not null.
        /// </summary>
        [DataMember(Name = "HtmlControlType")]
        public string HtmlControlTypeString
        {
            get
            {
                if (_htmlControlType != null)
                    return _htmlControlType.FullName;
                else
                    return typeof(object).FullName;
            }
            // Data contract loading goes through this setter, so a type name that can't be
            // resolved fails the whole load with TypeNotFoundException.
            set
            {
                _htmlControlType = SerializationUtils.TryGetType(value);
                if (_htmlControlType == null)
                {
                    throw new TypeNotFoundException(
                        string.Format("Unable to resolve type '{0}'", value));
                }
            }
        }

        [DataMember(Name = "IsIndependent")]
        public bool IsIndependent
        {
            get { return _isIndependent; }
            set { _isIndependent = value;}
        }

        [DataMember(Name = "DomStateKey")]
        public string DomStateKey
        {
            get
            {
                return _domStateKey;
            }
            set { _domStateKey = value; }
        }
        
        /// <summary>
        /// Set only by the constructors and by data contract loading through the private setter.
        /// </summary>
        [DataMember(Name = "TechnologyType")]
        public TechnologyType TechnologyType
        {
            get { return _technology; }
            private set
            {
                _technology = value;
            }
        }

        [DataMember(Name = "Version")]
        internal int Version
        {
            // The getter always returns 200, so a loaded value never changes what is written back.
            get { return 200;  }
            private set
            {
                //Version of the descriptor scheme. Setting it or ignoring it has no meaning.
                //it is required by WCF serialization.
            }
        }

        /// <summary>
        /// Builds a slash path of friendly names and skips an absent frame or region. For example,
        /// page Home, region Nav and expression Link give /Home/Nav/Link. The expression is also
        /// read without a null check.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new StringBuilder();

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

        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set
            {
                _extensionDataObject = value;
            }
        }
        #endregion
    }
}
