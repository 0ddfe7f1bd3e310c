using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Element Descriptor.
    /// </summary>
    [Serializable]
    [KnownType(typeof (Type))]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class ElementDescriptor : IExtensibleDataObject
    {
        private PageUri _pageUri;
        private Frame _frameInfo;
        private Region _region;
        private FindParamElement _findParamElement;
        private Type _htmlControlType;
        private string _name;
        /// <summary>
        /// Runtime links to the tree node, owner test and owner step are not serialized, so Clone
        /// and deserialization leave them null until they are set again.
        /// </summary>
        [NonSerialized] private ElementNode _node;
        [NonSerialized]
        private Test _ownerTest;
        [NonSerialized] 
        private AutomationStep _ownerStep;
        private bool _isIndependent;
        private string _domStateKey;
        [NonSerialized] private ExtensionDataObject _extensionDataObject;

        #region Public Methods

        /// <summary>
        /// ElementDescriptor constructor.
        /// </summary>
        public ElementDescriptor()
        {
        }

        /// <summary>
        /// ElementDescriptor constructor.
        /// </summary>
        /// <param name="name">Used naming the element variable.</param>
        /// <param name="page">The page where that element exists.</param>
        /// <param name="frame">The frame where that element exists.</param>
        /// <param name="region">The region  in the page that contains the element.</param>
        /// <param name="findParamElement">The elements to identify the given element.</param>
        /// <param name="controlType">Represents the type of the control that should be used to wrap the element.</param>
        /// <param name="domStateKey">Used for comparision when generated automatically from recorded steps.</param>
        public ElementDescriptor(string name, PageUri page, Frame frame, Region region, FindParamElement findParamElement,
                                 Type controlType, string domStateKey)
        {
            _name = name;
            _pageUri = page;
            _frameInfo = frame;
            _region = region;
            _findParamElement = findParamElement;
            _htmlControlType = controlType;
            _domStateKey = domStateKey;
        }

        /// <summary>
        /// Builds and caches the chain page, then frame and region when present, then the find
        /// info, each node pointing back to this descriptor. The cache is never refreshed, so later
        /// changes to PageUri, Frame, Region or FindInfo do not reach the branch.
        /// </summary>
        internal ElementNode GetBranch()
        {
            if (_node == null)
            {
                ElementNode b = new ElementNode(_pageUri, this);
                ElementNode current = b;
                if (_frameInfo != null)
                    current = current.AddChild(new ElementNode(_frameInfo, this));
                if (_region != null)
                    current = current.AddChild(new ElementNode(_region, this));
                // The locator always becomes the leaf, under the region, the frame or the page,
                // whichever was added last.
                current.AddChild(new ElementNode(_findParamElement, this));
                _node = b;
            }
            return _node;
        }

        internal ElementDescriptor Clone()
        {
            // Deep copy through a serialization round trip.
            MemoryStream ms = new MemoryStream();
            DataContractSerializer serializer = new DataContractSerializer(typeof (ElementDescriptor));
            serializer.WriteObject(ms, this);
            ms.Position = 0;
            ElementDescriptor newElementDescriptor = (ElementDescriptor) serializer.ReadObject(ms);
            // The copy gets an empty name and is given the same owner step and test again, because
            // those fields do not survive the serializer.
            newElementDescriptor.Name = "";
            newElementDescriptor.OwnerStep = OwnerStep;
            newElementDescriptor.OwnerTest = OwnerTest;
            ms.Dispose();
            return newElementDescriptor;
        }

        public Test OwnerTest{
        	get { return _ownerTest; }
			set { _ownerTest = value; }
        }

        public AutomationStep OwnerStep
        {
            get { return _ownerStep; }
            set { _ownerStep = value; }
        }

        /// <summary>
        /// Check whether the element is in a region.
        /// </summary>
        public bool HasRegion
        {
            get { return _region !=null; }
        }

        /// <summary>
        /// Check whether the element is in a frame.
        /// </summary>
        public bool HasFrame
        {
            get { return _frameInfo !=null; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the element's name which is used to set the variable name of the element in the test class.
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets and sets element's region.
        /// </summary>
        [DataMember(Name = "Region")]
        public Region Region
        {
            get { return _region; }
            set { _region = value; }
        }

        /// <summary>
        /// Gets and sets element's page uri.
        /// </summary>
        [DataMember(Name = "Page")]
        public PageUri PageUri
        {
            get { return _pageUri; }
            set { _pageUri = value; }
        }

        /// <summary>
        /// Gets and sets element's frame information.
        /// </summary>
        [DataMember(Name = "Frame")]
        public Frame Frame
        {
            get { return _frameInfo; }
            set { _frameInfo = value; }
        }

        /// <summary>
        /// Gets and set the FindParamElement that contains information on how to identify the element.
        /// </summary>
        [DataMember(Name = "FindInfo")]
        public FindParamElement FindInfo
        {
            get { return _findParamElement; }
            set { _findParamElement = value; }
        }

        /// <summary>
        /// Gets and sets the type of control that should be used to represent that element in the test.
        /// </summary>
        public Type HtmlControlType
        {
            get { return _htmlControlType; }
            set { _htmlControlType = value; }
        }

        /// <summary>
        /// The type is stored by its full name. An unset type is written as HtmlControl, so a round
        /// trip never yields a null type.
        /// </summary>
        [DataMember(Name = "HtmlControlType")]
        public string HtmlControlTypeString
        {
            get
            {
                if (_htmlControlType != null)
                    return _htmlControlType.FullName;
                else
                    return typeof (HtmlControl).FullName;
            }

            set
            {
                // A name that cannot be resolved is logged and falls back to HtmlControl, so
                // loading does not fail on an unknown control type.
                _htmlControlType = Serialization.TryGetType(value);
                if (_htmlControlType == null)
                {
                    Utils.LogError(ComponentType.ProjectModel, "set_HtmlControlTypeString",
                                   string.Format("Unable to find the following HtmlControl type '{0}'. Reverting back to HtmlControl.", value));
                    _htmlControlType = typeof (HtmlControl);
                }
            }
        }

        /// <summary>
        /// Used by settings dialog to indicate whether element should be used differently
        /// since it's an independent element and not referenced by tests.
        /// </summary>
        [DataMember(Name = "IsIndependent")]
        public bool IsIndependent
        {
            get { return _isIndependent; }
            set { _isIndependent = value; }
        }

        /// <summary>
        /// Used for comparision when generated automatically from recorded steps.
        /// </summary>
        [DataMember(Name = "DomStateKey")]
        public string DomStateKey
        {
            get { return _domStateKey; }
            set { _domStateKey = value; }
        }

        #endregion

        /// <summary>
        /// Gives a path such as "/Page/Frame/Region/Locator", leaving out frame and region when
        /// they are absent. PageUri and FindInfo must be set or this throws.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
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
            sb.Append(_findParamElement.FriendlyName);
            return sb.ToString();
        }

        #region IExtensibleDataObject Members

        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set { _extensionDataObject = value; }
        }

        #endregion
    }
}
