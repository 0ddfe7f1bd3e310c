namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Interop;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    /// <summary>
    /// This class holds the definition of a page, and all of the elements that are recognized inside.
    /// </summary>
    [Serializable]
    internal class PageElements : BaseKeyedFindParamCollection, ISerializable
    {
        private FrameElementsCollection _framesElements;
        private RegionElementsCollection _regionElements;
        private PageUri _page = null;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PageElements()
        {
            _framesElements = new FrameElementsCollection();
            _regionElements = new RegionElementsCollection();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PageElements(PageUri uri, Guid key, string pageName, EventDispatcher events) : base(key)
        {
            _framesElements = new FrameElementsCollection();
            _regionElements = new RegionElementsCollection();
            // The uri is cloned so that later changes to the caller's instance do not alter this
            // page's definition.
            _page = uri.Clone();
            // Changes to the page definition are relayed as property changes of this page.
            _page.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_page_PropertyChanged);
            _name = pageName;

            // Each collection gets the same dispatcher so name and property changes from any group
            // reach the same listeners.
            this._framesElements.InitDisaptcher(events);
            this._regionElements.InitDisaptcher(events);
            this.Elements.InitDisaptcher(events);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PageElements(PageUri uri, EventDispatcher events) : 
            this(uri, Guid.NewGuid(), uri.GetFriendlyName(), events)
        {
        }
        #endregion

        /// <summary>
        /// Get or create a new find param collection.
        /// </summary>
        /// <param name="regionId">The region Id.</param>
        /// <param name="createNew">Whether to create a new collection if it does not exist.</param>
        /// <param name="events">The event dispatcher.</param>
        /// <param name="keys">Receives the keys of the frame and region that were used.</param>
        /// <param name="frame">The frame the elements belong to.</param>
        /// <returns>The current elements </returns>
        /// <remarks>This behavior is different in the sense that when regionId is null, we do NOT return the
        /// elements for the current page, but rather the elements for the current iframe. This is because
        /// when we run into a frame, we always want to work in the scope of the frame.</remarks>
        internal FindParamElementsCollection GetOrCreateNewFindParamCollection(string regionId, FrameInfo frame, bool createNew, EventDispatcher events, ref FindParamKeys keys)
        {
            // A frame index of -1 is handled as no frame, so the lookup falls through to the page
            // or page-level region scope.
            if (frame != null && frame.Index == -1)
                frame = null;

            // With neither a frame nor a region, the page's own elements are returned and no key
            // in keys is set.
            if (frame == null && String.IsNullOrEmpty(regionId))
                return this.Elements;

            // Frame only: the frame's own elements are used, and only keys.FrameKey is set.
            if (String.IsNullOrEmpty(regionId))
            {
                FrameElements fElements = this._framesElements.GetOrCreateNew(frame, createNew, ProjectElements.InvokeRecognize, events);
                // A null result is passed on, as GetOrCreateNew may return null, for example when
                // createNew is false and the frame is not yet stored.
                if (fElements != null)
                {
                    keys.FrameKey = fElements.Key;
                    return fElements.Elements;
                }
                else
                    return null;
            }
            else
            {
                // Region without a frame is looked up in the page-level region collection, not in
                // any frame's regions.
                if (frame == null)
                {
                    RegionElements rElements = this._regionElements.GetOrCreateNew(regionId, createNew, ProjectElements.InvokeRecognize, events);
                    if (rElements != null)
                    {
                        keys.RegionKey = rElements.Key;
                        return rElements.Elements;
                    }
                    else
                        return null;
                }
                else
                {
                    // Frame and region: the region is nested inside the frame, so the frame is
                    // found or created first and the region is then looked up in that frame's own
                    // region collection.
                    FrameElements fElements = this._framesElements.GetOrCreateNew(frame, createNew, ProjectElements.InvokeRecognize, events);
                    if (fElements != null)
                    {
                        // keys.FrameKey is set before the region lookup, so it stays set even when
                        // the region is not found and null is returned.
                        keys.FrameKey = fElements.Key;
                        RegionElements rElements = fElements.RegionElements.GetOrCreateNew(regionId, createNew, ProjectElements.InvokeRecognize, events);
                        if (rElements != null)
                        {
                            keys.RegionKey = rElements.Key;
                            return rElements.Elements;
                        }
                        else
                            return null;
                    }
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Collection of all frames in this page.
        /// </summary>
        [Browsable(false)]
        public FrameElementsCollection FrameElementsCollection
        {
            get { return _framesElements; }
            set { _framesElements = value; }
        }

        /// <summary>
        /// Collection of regions in this page.
        /// </summary>
        [Browsable(false)]
        public RegionElementsCollection RegionElementsCollection
        {
            get { return _regionElements; }
            set { _regionElements = value; }
        }

        [Browsable(false)]
        public override bool IsEmpty
        {
            get
            {
                // The page counts as empty only when its direct elements, every frame group and
                // every region group are all empty.
                if (base.IsEmpty && _framesElements.IsEmpty && _regionElements.IsEmpty)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// The page definition.
        /// </summary>
        [Category("Page")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("The defintion of the page.")]
        public PageUri Page
        {
            get { return _page; }
        }

        #region ISerializable Members

        /// <summary>
        /// Constructor.
        /// </summary>
        public PageElements(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _page = (PageUri)info.GetValue("page", typeof(PageUri));
            // Collections are restored from the serialized data, replacing the empty ones the
            // other constructors create.
            _framesElements = (FrameElementsCollection)info.GetValue("frames", typeof(FrameElementsCollection));
            _regionElements = (RegionElementsCollection)info.GetValue("regions", typeof(RegionElementsCollection));

            // Deserialization does not run the other constructors, so the page-change handler must
            // be attached again here.
            _page.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_page_PropertyChanged);
        }

        /// <summary>
        /// Get the data used for serialization.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The keys written here must match those read by the serialization constructor:
            // "page", "frames" and "regions".
            base.GetObjectData(info, context);
            info.AddValue("page", _page);
            info.AddValue("frames", _framesElements);
            info.AddValue("regions", _regionElements);
        }

        #endregion

        public override void ValidateElement(FrameInfo frame, String regionId, DesignerBrowser page)
        {
            // Validation runs only when the browser shows this page; otherwise nothing is checked.
            if (Page.Equals(page.PageUri))
            {
                // Direct page elements are checked first, then frame groups, then page-level
                // region groups.
                base.ValidateElement(frame, regionId, page);

                _framesElements.ValidateElement(frame, regionId, page);

                _regionElements.ValidateElement(frame, regionId, page);
            }
        }

        private void _page_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
    }
}
