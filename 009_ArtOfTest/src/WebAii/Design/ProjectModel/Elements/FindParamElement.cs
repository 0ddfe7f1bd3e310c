/*
 * Wraps one FindParam as a named, serializable project element. Changes to its own settings and to
 * its FindParam are passed on through PropertyChanged and, when one is set, an EventDispatcher. It
 * keeps a hash-based compare key derived from the FindParam and counts the steps that reference
 * it. Serialization writes and reads fields under string keys, so GetObjectData and the
 * serialization constructor must stay in step. The dispatcher and the event handlers are not
 * serialized, so SetDispatcher must be called after loading.
 */
namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design.EventArguments;
    using System.IO;


    [Serializable()]
    internal partial class FindParamElement : ISerializable, INotifyPropertyChanged, ICustomNamedElement
    {
        #region Fields (7) 

        private string _name;
        private ElementDescriptor _descriptor;
        private FindParam _findParam;
        private Guid _uniqueKey;
        /// <summary>
        /// Hash from GenerateUniqueHashCode, recomputed whenever a non-null FindParam is assigned;
        /// Init may replace it with a value it is given.
        /// </summary>
        private int _findParamCompareKey;

        [field: NonSerialized]
        public event EventHandler<ElementValidatedEventArgs> ElementValidated;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NonSerialized]
        EventDispatcher _dispatcher;

        /// <summary>
        /// Changed by AddReference and RemoveReference, and reset to zero by Clone.
        /// </summary>
        int _refCount;

        /// <summary>
        /// Stays -1 unless the four-argument constructor, LKGKey or deserialization supplies
        /// another value.
        /// </summary>
        int _lKGDomKey = -1;

        bool _referencedByCode;

        bool _validatePageUrl;


        #endregion Fields 

        #region Constructors (3) 

        public FindParamElement() { }

        /// <summary>
        /// Chains to the full constructor with an empty name and an LKG key of -1.
        /// </summary>
        public FindParamElement(Guid key, EventDispatcher dispatcher)
            : this(key, string.Empty, -1, dispatcher) { }

    

        public FindParamElement(Guid key, string name, int lkgDomKey, EventDispatcher dispatcher)
            : this()
        {
            this._uniqueKey = key;
            this._name = name;
            this._lKGDomKey = lkgDomKey;
            this._dispatcher = dispatcher;
        }

        #endregion Constructors 

        #region Properties (8) 
        /// <summary>
        /// Reattaches a dispatcher after deserialization or Clone, which leave it null; no change
        /// notification is raised.
        /// </summary>
        public void SetDispatcher(EventDispatcher dp)
        {
            _dispatcher = dp;
        }


        [Browsable(false)]
        [Category("Identification"),
        Description("The unique key to use to identify this element with across tests/automation steps.")]
        public Guid Key
        {
            get { return _uniqueKey; }
        }

        [Category("Identification"), DefaultValue(false)]
        [Description("Whether the execution should first validate this element's parent page URL before trying to find it. This applies only when the step's 'WaitOnElements' is set or an 'Exists' step is used.")]
        public bool ValidatePageUrl
        {
            get { return _validatePageUrl; }
            set
            {
                _validatePageUrl = value;
                this.OnPropertyChanged("ValidatePageUrl");
            }
        }

        [Category("References"), DefaultValue(false)]
        [Description("Indicates whether this element is referenced by code or not. If set, then the element can't be removed")]
        public bool ReferencedByCode
        {
            get { return _referencedByCode; }
            set
            {
                _referencedByCode = value;
                this.OnPropertyChanged("ReferencedByCode");
            }
        }

        

        [Category("Name"),
        Description("Friendly name to easily identify this node. This name will also be used for code generation as a variable name or a collection indexer.")]
        public string FriendlyName
        {
            get { return _name; }
            set
            {
                // Assigning the same name does nothing, so no events fire. The event is raised as
                // "Name" rather than "FriendlyName" because OnPropertyChanged sends exactly that
                // string on to the dispatcher's element-name-changed call, together with the
                // descriptor whose Name was just synced.
                if (_name != value)
                {
                    _name = value;
                    _descriptor.Name = this._name;
                    OnPropertyChanged("Name");
                }
            }
        }

        [Description(
            "The number of automation steps that reference or use this element. " +
            "Once this count is zero, it will automatically be removed from the project if not referenced by code.")]
        [Category("References")]
        public int ReferenceCount
        {
            get { return _refCount; }
        }


        [Category("Identification"), TypeConverter(typeof(ExpandableObjectConverter)),
        Description("The FindParam used to identify this element.")]
        public FindParam FindParam
        {
            get
            {
                return _findParam;
            }
            set
            {
                this._findParam = value;
                // A null value is stored, but the old compare key is kept and nothing is raised; a
                // non-null value has its changes forwarded through this element and gets a fresh
                // compare key.
                if (this._findParam != null)
                {
                    this._findParam.PropertyChanged += new PropertyChangedEventHandler(_findParam_PropertyChanged);
                    this._findParamCompareKey = GenerateUniqueHashCode(this.FindParam);
                    OnPropertyChanged("FindParam");
                }
            }
        }

        [Browsable(false)]
        public int LKGKey
        {
            get
            {
                return _lKGDomKey;
            }
            set
            {
                _lKGDomKey = value;
                OnPropertyChanged("LKGKey");

            }
        }


        [Browsable(false)]
        public ElementDescriptor Descriptor
        {
            get
            {
                return _descriptor;
            }
            set
            {
                _descriptor = value;
                this.OnPropertyChanged("Descriptor");
            }
        }

        [Browsable(false)]
        public int FindParamCompareKey
        {
            get
            {
                return this._findParamCompareKey;
            }
        }
        #endregion Properties 

        #region Methods (6) 

        /// <summary>
        /// Name and descriptor go straight into fields without notifications, while FindParam goes
        /// through its setter so change forwarding is hooked up; the supplied key then replaces the
        /// compare key that setter just computed.
        /// </summary>
        internal void Init(string name, ElementDescriptor desc, FindParam fp, int key)
        {
            this._name = name;
            this._descriptor = desc;
            this.FindParam = fp;
            this._findParamCompareKey = key;
        }

        /// <summary>
        /// Local handlers run first, and the dispatcher's InvokeOnPropertyChanged is reached only
        /// when at least one local handler is attached. "Name" is handled separately and reaches
        /// InvokeElementNameChanged whenever a dispatcher exists, even with no local handlers.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                if(_dispatcher !=null)
                    _dispatcher.InvokeOnPropertyChanged(propertyName);
            }
            if (propertyName == "Name" && _dispatcher != null)
            {
                _dispatcher.InvokeElementNameChanged(this._descriptor);
            }
        }

        /// <summary>
        /// Re-raises the change under the FindParam's own property name, so a FindParam property
        /// called "Name" would also take the element-name-changed path.
        /// </summary>
        void _findParam_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        private void OnElementValidated(bool result, string errorString, PageUri currentPage)
        {
            if (this.ElementValidated != null)
            {

                this.ElementValidated(this, new ElementValidatedEventArgs(result, errorString, currentPage));
            }
        }

        // Internal Methods (3) 

        internal void AddReference()
        {
            // Raised as "RefCount", not as the ReferenceCount property name.
            this._refCount++;
            OnPropertyChanged("RefCount");
        }

        internal void RemoveReference()
        {
            // A count that is already zero stays at zero and raises no change.
            if (this._refCount != 0)
            {
                this._refCount--;
                OnPropertyChanged("RefCount");
            }
        }

        // ISerializable Members

        public FindParamElement(SerializationInfo info, StreamingContext context)
        {
            // Each value is read under the same key string that GetObjectData writes; renaming a
            // key on one side only breaks loading. The Guid is stored as its string form and
            // parsed back here.
            _uniqueKey = new Guid(info.GetString("key"));
            _findParam = (FindParam)info.GetValue("findParam", typeof(FindParam));
            _refCount = info.GetInt32("refCount");
            _lKGDomKey = info.GetInt32("lkgKey");
            _name = info.GetString("name");
            _findParamCompareKey = info.GetInt32("fpKey");
            _referencedByCode = info.GetBoolean("refByCode");
            _descriptor = (ElementDescriptor)info.GetValue("elementDescriptor", typeof(ElementDescriptor));
            _validatePageUrl = info.GetBoolean("validateUrl");
            // Event subscriptions are not part of the data, so forwarding from the FindParam is
            // hooked up again here; the dispatcher stays null.
            _findParam.PropertyChanged += new PropertyChangedEventHandler(_findParam_PropertyChanged);
        }

        /// <summary>
        /// Writes identity, name, find data, counts, flags and descriptor; the dispatcher and the
        /// event handlers are left out.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("key", this._uniqueKey.ToString());
            info.AddValue("name", this._name);
            info.AddValue("findParam", this._findParam);
            info.AddValue("refCount", this._refCount);
            info.AddValue("lkgKey", this._lKGDomKey);
            info.AddValue("fpKey", this._findParamCompareKey);
            info.AddValue("refByCode", this._referencedByCode);
            info.AddValue("elementDescriptor", this._descriptor);
            info.AddValue("validateUrl", this._validatePageUrl);
        }

        /// <summary>
        /// The copy keeps the same Key, name, FindParam data and compare key, but it has no
        /// dispatcher or subscribers, and its reference count is reset to zero.
        /// </summary>
        public FindParamElement Clone()
        {

            MemoryStream stream = new MemoryStream();

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, this);
            stream.Position = 0;
            FindParamElement toReturn = (FindParamElement)formatter.Deserialize(stream);
            toReturn._refCount = 0;
            stream.Dispose();
            return toReturn;
        }


        /// <summary>
        /// Joins the tag name, a part chosen by find type, "_", every attribute as name:value and
        /// every partial attribute prefixed with "##", then hashes the string. For example, tag
        /// "a", type AttributesOnly and attribute id=x give "a__id:x". Other find types add nothing
        /// for the type part. Equal strings give equal keys, but different strings can still share
        /// a 32-bit hash.
        /// </summary>
        internal static int GenerateUniqueHashCode(FindParam findParam)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(findParam.TagName);
            switch (findParam.Type)
            {
                case FindType.TagIndex:
                    sb.Append(findParam.TagIndex.ToString());
                    break;
                case FindType.AttributesOnly:
                    sb.Append("_");
                    break;
                case FindType.Content:
                    sb.Append("_");
                    sb.Append(findParam.ContentType.ToString());
                    sb.Append(findParam.ContentValue);
                    break;
                case FindType.Attributes:
                    // The collection's ToString text goes here, and its entries are appended again
                    // by the loop below.
                    sb.Append(findParam.Attributes.ToString());
                    break;
            }

            sb.Append("_");
            foreach (iAttribute attr in findParam.Attributes)
            {
                sb.Append(attr.Name);
                sb.Append(":");
                sb.Append(attr.Value);
            }
            foreach (iAttribute attr in findParam.PartialAttributes)
            {
                sb.Append("##");
                sb.Append(attr.Name);
                sb.Append(":");
                sb.Append(attr.Value);
            }

            return sb.ToString().GetHashCode();
        }

        /// <summary>
        /// The element as the current elements model keeps it (what an older test file's element
        /// descriptors are read into): its FindParam as one HTML find expression, under its
        /// friendly name, as an element node.
        /// </summary>
        internal ArtOfTest.Common.Design.ProjectModel.Elements.FindExpressionElement ToFindExpressionElement()
        {
            var expression = new KeyValuePair<ArtOfTest.Common.TechnologyType, ArtOfTest.Common.IFindExpression>(
                ArtOfTest.Common.TechnologyType.Html, this._findParam.ToExpression());
            return new ArtOfTest.Common.Design.ProjectModel.Elements.FindExpressionElement(new[] { expression },
                this._name, ArtOfTest.Common.TechnologyType.Html, ArtOfTest.Common.Design.ProjectModel.ProjectModelNodeKind.ElementNode);
        }

        // ICustomNamedElement Members

        public string GetCustomName()
        {
            // Returns the same value as FriendlyName.
            return this._name;
        }
        #endregion Methods 
    }
}
