/*
 * Holds the serializable find-parameter groups of the element model: a keyed base with a Guid, a
 * friendly name and a FindParamElementsCollection, a region group adding a region id, a frame
 * group adding a FrameInfo and its own region groups, and a Guid-keyed collection of region
 * groups. Property changes raise PropertyChanged and are also forwarded to the dispatcher of the
 * group's elements collection, and frame groups relay changes of their FrameInfo the same way.
 * Validation walks down the tree, each group passing its own frame or region to the find
 * parameters beneath it. Each type writes and reads its fields by name through ISerializable.
 */
using System;
using System.Text;
using ArtOfTest.WebAii.Core;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Interop;


namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    [Serializable]
    internal abstract class BaseKeyedFindParamCollection : ISerializable, IElementValidate, INotifyPropertyChanged, ICustomNamedElement
    {
        /// <summary>
        /// Identity used as the KeyedCollection key by the containing collections; set once at
        /// construction.
        /// </summary>
        private Guid _key;
        private FindParamElementsCollection _findParamsCollection;
        protected string _name;

        public BaseKeyedFindParamCollection()
            : base()
        {
        }

        /// <summary>
        /// Creates a group with the given key, an empty elements collection and an empty name;
        /// subclasses overwrite _name afterwards.
        /// </summary>
        public BaseKeyedFindParamCollection(Guid key)
        {
            _key = key;
            _findParamsCollection = new FindParamElementsCollection();
            _name = string.Empty;
        }

        [Browsable(false)]
        public Guid Key
        {
            get { return _key; }
        }

        [Browsable(false)]
        public FindParamElementsCollection Elements
        {
            get { return _findParamsCollection; }
        }

        public virtual bool IsEmpty
        {
            get
            {
                return this.Elements.Count == 0;
            }
        }

        /// <summary>
        /// The setter raises a change notification named "Name", not "FriendlyName".
        /// </summary>
        [Description("Friendly name to easily identify this node. This name will also be used for code generation as " +
            "variable name or collection indexer.")]
        [Category("Name")]
        public string FriendlyName
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        #region ISerializable Implementations
        public BaseKeyedFindParamCollection(SerializationInfo info, StreamingContext context)
        {
            // The key is stored in its string form and parsed back with the Guid string
            // constructor.
            _key = new Guid(info.GetString("key"));
            _name = info.GetString("name");
            _findParamsCollection = (FindParamElementsCollection)info.GetValue("findParams", typeof(FindParamElementsCollection));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("key", _key.ToString());
            info.AddValue("name", _name);
            info.AddValue("findParams", _findParamsCollection);
        }
        #endregion

        /// <summary>
        /// Passes frame, regionId and page unchanged to each find parameter.
        /// </summary>
        public virtual void ValidateElement(FrameInfo frame, string regionId, DesignerBrowser page)
        {
            foreach (FindParamElement param in _findParamsCollection)
            {
                param.ValidateElement(frame, regionId, page);
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Not serialized, so subscriptions are lost across serialization and must be made again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }

        /// <summary>
        /// Raises PropertyChanged locally, then forwards the same name through the elements
        /// collection's dispatcher so containers listening there also see edits to this group.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));

            _findParamsCollection.Events.InvokeOnPropertyChanged(propertyName);
        }

        #endregion

        #region ICustomNamedElement
        public string GetCustomName()
        {
            return _name;
        }
        #endregion
    }

    [Serializable]
    internal class RegionElements : BaseKeyedFindParamCollection, ISerializable
    {
        private string _regionId;

        public RegionElements()
            : base()
        {
        }

        /// <summary>
        /// Key and display name are given explicitly; the events dispatcher is attached only to the
        /// elements collection.
        /// </summary>
        public RegionElements(string regionId, Guid key, string regionName, EventDispatcher events) : base(key)
        {
            _regionId = regionId;
            _name = regionName;
            Elements.InitDisaptcher(events);
        }

        /// <summary>
        /// A new region group gets a fresh Guid and uses its region id as its initial name.
        /// </summary>
        public RegionElements(string regionId, EventDispatcher events)
            : this(regionId, Guid.NewGuid(), regionId, events)
        {
        }

        [Description("Region id defined.")]
        [Category("Region")]
        public string Region
        {
            get
            {
                return _regionId;
            }
            set
            {
                _regionId = value;
                // Raised as "RegionId", not "Region".
                OnPropertyChanged("RegionId");
            }
        }

        #region ISerializable Implementaions

        public RegionElements(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _regionId = info.GetString("regionId");
        }

        /// <summary>
        /// Explicit re-implementation that serialization calls: it writes the base fields, then the
        /// region id read back by the constructor above.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("regionId", _regionId);
        }
        #endregion

        /// <summary>
        /// Ignores the regionId argument and validates under this group's own region id.
        /// </summary>
        public override void ValidateElement(FrameInfo frame, string regionId, DesignerBrowser page)
        {
            base.ValidateElement(frame, _regionId, page);
        }
    }

    [Serializable]
    internal class FrameElements : BaseKeyedFindParamCollection, ISerializable
    {
        private RegionElementsCollection _regionElements;
        private FrameInfo _frame;

        public FrameElements()
            : base()
        {
        }

        public FrameElements(FrameInfo frameInfo, Guid key, string frameName, EventDispatcher events)
            : base(key)
        {
            _frame = frameInfo;
            _regionElements = new RegionElementsCollection();
            _name = frameName;
            _regionElements.InitDisaptcher(events);
            Elements.InitDisaptcher(events);
            // Relays every FrameInfo change as this group's own change with the same property
            // name.
            _frame.PropertyChanged += new PropertyChangedEventHandler(_frame_PropertyChanged);
        }

        /// <summary>
        /// A new frame group gets a fresh Guid and the FrameInfo's string form as its name.
        /// </summary>
        public FrameElements(FrameInfo frameInfo, EventDispatcher events)
            : this(frameInfo, Guid.NewGuid(), frameInfo.ToString(), events)
        {
        }

        [Browsable(false)]
        public RegionElementsCollection RegionElements
        {
            get { return _regionElements; }
            set { _regionElements = value; }
        }

        [Category("Frame")]
        [Description("Definition of the frame")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public FrameInfo FrameInfo
        {
            get
            {
                return _frame;
            }
        }

        [Browsable(false)]
        public override bool IsEmpty
        {
            get
            {
                // Empty only when it has no direct find parameters and every region group is
                // empty.
                return base.IsEmpty && _regionElements.IsEmpty;
            }
        }

        #region ISerializable Implementaions

        public FrameElements(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _regionElements = (RegionElementsCollection)info.GetValue("regions", typeof(RegionElementsCollection));
            _frame = (FrameInfo)info.GetValue("frame", typeof(FrameInfo));
            // Only this constructor runs on load, so the FrameInfo handler must be attached here
            // as well; no dispatcher is restored, and the collections' dispatcher fields stay null
            // until InitDisaptcher is called on them.
            _frame.PropertyChanged += new PropertyChangedEventHandler(_frame_PropertyChanged);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("regions", _regionElements);
            info.AddValue("frame", _frame);
        }

        #endregion

        /// <summary>
        /// Frame-level parameters are validated in this frame with no region; region groups get
        /// this frame too, and each then uses its own region id in place of regionId.
        /// </summary>
        public override void ValidateElement(FrameInfo frame, string regionId, DesignerBrowser page)
        {
            base.ValidateElement(_frame, string.Empty, page);
            _regionElements.ValidateElement(_frame, regionId, page);
        }

        void _frame_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
    }

    [Serializable]
    internal class RegionElementsCollection : BaseKeyedCollection<string, RegionElements>
    {
        public RegionElementsCollection()
            : base()
        {
        }

        /// <summary>
        /// Attaches the dispatcher to this collection and to each region's elements collection, so
        /// notifications work again after loading.
        /// </summary>
        public override void InitDisaptcher(EventDispatcher dispatcher)
        {
            base.InitDisaptcher(dispatcher);
            foreach (RegionElements regElements in this)
            {
                regElements.Elements.InitDisaptcher(dispatcher);
            }
        }

        protected override Guid GetKeyForItem(RegionElements item)
        {
            return item.Key;
        }

        protected override RegionElements CreateNew(string key, EventDispatcher events)
        {
            return new RegionElements(key, events);
        }

        /// <summary>
        /// Linear scan matching region ids case-insensitively, so "Header" finds a region stored as
        /// "header"; the first match wins and a miss returns Guid.Empty.
        /// </summary>
        public override Guid ContainsItem(string item)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this.Items[i].Region.Equals(item, StringComparison.OrdinalIgnoreCase))
                {
                    return this.Items[i].Key;
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// True when all regions are empty, including when there are none, so a collection holding
        /// only empty regions counts as empty.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                foreach (RegionElements item in this.Items)
                {
                    if (item.IsEmpty == false)
                        return false;
                }

                return true;
            }
        }
    }
}
