/*
 * Keeps a project's recorded elements in a tree of pages, optional frames and optional regions,
 * where each branch ends in a collection of FindParamElement entries keyed by a hash of their
 * FindParam. AddElementFromValues and CreateElementDescriptor find or create the right branch,
 * store the find parameters and record a browser DOM state in LastKnownGoodDOMStates.
 * GetParamAndResolveDescriptor walks the same tree back from a descriptor's page, frame and region
 * keys. UpdateElementReference counts references, prunes entries and empty containers, and reports
 * changes to the holding bin against the current test. A shared EventDispatcher, attached through
 * SetDispatcher, turns property changes into the dirty flag and the ElementsChanged event; custom
 * serialization writes only the tree, DOM states and id.
 */
#region Using directives

using System;
using System.Windows;
using System.Drawing;
using System.Windows.Forms.Integration;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Search;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Interop;
using ArtOfTest.WebAii.Design.Observation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.PropertyPages;
using ArtOfTest.WebAii.Design.EventArguments;
using BOOL = System.Int32;

			


#endregion

namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
	#region ProjectElements
	//----------------------------------------------------------------------------------------------
	/// <summary>
	/// This class represents holds all the element resources used in a Project.
	/// </summary>
	[Serializable()]
	internal class ProjectElements : ISerializable
	{
		#region Members
		//--------------------------------------------------------------------------------------------
		//--------------------------------------------------------------------------------------------
    internal static bool InvokeRecognize = true;

		/// <summary>
		/// The field: target puts NonSerialized on the backing delegate fields, so subscribers are
		/// never carried into a saved or cloned copy.
		/// </summary>
		[field: NonSerialized]
		internal event EventHandler<ElementNameChangedEventArgs> ElementNameChanged;
		[field: NonSerialized]
		internal event EventHandler ElementsChanged;

		/// <summary>
		/// Null after construction, deserialization or Clone until SetDispatcher runs, and methods
		/// that create containers pass this value down as it stands.
		/// </summary>
		[NonSerialized]EventDispatcher _dispatcher;
		/// <summary>
		/// Root of the element tree, keyed by each page's PageKey.
		/// </summary>
		PageElementsCollection _pageElements;
    /// <summary>
    /// Browser DOM states looked up by each FindParamElement's LKGKey; an entry is removed when its
    /// element is deleted.
    /// </summary>
    LastKnownGoodDOMStates _lkgDOMstates;
    /// <summary>
    /// GetObjectData does not write this field; the deserialization constructor chains to this(),
    /// so a copy starts with a fresh, empty bin.
    /// </summary>
    [NonSerialized]HoldingBin _holdingBin;
    /// <summary>
    /// Its Scheme is overwritten from the current test's settings before every build.
    /// </summary>
    IFindParamGenerator _findParamGenerator;
    /// <summary>
    /// Keyed by tag name, or by "tag-inputtype" in lower case for input elements; see
    /// GetControlType.
    /// </summary>
    Dictionary<string, Type> _controlTypeLookup;

    /// <summary>
    /// Stamped into every descriptor created here, and into re-added descriptors as their
    /// SourceKey.
    /// </summary>
    int _id;
    /// <summary>
    /// Set by any property change raised through the dispatcher; only SetClean clears it.
    /// </summary>
    bool _isDirty = false;	

		//--------------------------------------------------------------------------------------------
		#endregion


		//----------------------------------------------------------------------------------------------
    public ProjectElements()
		{
      // Builds empty state; the deserialization constructor relies on this and then overwrites the
      // tree, the states and the id.
      Initialize();
    }
		//----------------------------------------------------------------------------------------------
		#region Public Properties

		internal PageElementsCollection PageElementsCollection
    {
      // SetDispatcher passes the dispatcher to whichever tree is current when it is called, so a
      // tree assigned here is not wired until then.
      set { _pageElements= value; }
      get { return _pageElements; }
    }
    /// <summary>
    /// Exposed so ReAddDescriptor can read states from another instance.
    /// </summary>
    public LastKnownGoodDOMStates LKGDOMStates
    {
      set { _lkgDOMstates= value; }
      get { return _lkgDOMstates; }
    }
    /// <summary>
    /// Read-only; the instance is created in Initialize and never replaced.
    /// </summary>
    internal HoldingBin HoldingBin
    {
      get { return _holdingBin; }
    }
    public int Id
    {
      get { return _id; }
    }
    /// <summary>
    /// Only the dispatcher's PropertyChanged handler sets this flag.
    /// </summary>
    public bool IsDirty
    {
      get{ return _isDirty; }
    }
    public void SetClean()
    {
      _isDirty = false;
    }
    #endregion


    #region Public Methods

    /// <summary>
    /// Deep copy by a BinaryFormatter round trip through the ISerializable members below. The copy
    /// keeps the same Id, gets a new holding bin, has no dispatcher and no event subscribers, so
    /// call SetDispatcher on it before use.
    /// </summary>
    public ProjectElements Clone()
    {
      MemoryStream copystream = new MemoryStream();
      BinaryFormatter bformatter = new BinaryFormatter();
      bformatter.Serialize(copystream, this);
      // Rewind the stream so Deserialize reads from the start of what was just written.
      copystream.Position = 0;
      ProjectElements copy = (ProjectElements)
        bformatter.Deserialize(copystream);
      // Disposed only on success; an exception in Serialize or Deserialize propagates from here.
      copystream.Dispose();
      return copy;
    }

    /// <summary>
    /// Creates and subscribes the dispatcher only once, so repeated calls never double-subscribe,
    /// yet every call pushes it down into the current page tree.
    /// </summary>
    public void SetDispatcher()
    {
      if(_dispatcher == null)
      {
        _dispatcher = new EventDispatcher();
        _dispatcher.ElementNameChanged += new EventHandler<ElementNameChangedEventArgs>(_dispatcher_ElementNameChanged);
        _dispatcher.PropertyChanged += new PropertyChangedEventHandler(_dispatcher_PropertyChanged);
      }
      _pageElements.InitDisaptcher(_dispatcher);
    }

    /// <summary>
    /// Tracks the change in the holding bin and deletes the entry when its count reaches zero.
    /// </summary>
    public void UpdateElementReference(ElementDescriptor element, bool decrement, bool refByCode)
    {
			UpdateElementReference(element, decrement, true, refByCode, true);
    }

    /// <summary>
    /// Same as above, but the caller decides whether a zero count deletes the entry.
    /// </summary>
    public void UpdateElementReference(ElementDescriptor element, bool decrement, bool refByCode, bool deleteIfZero)
    {
			UpdateElementReference(element, decrement, true, refByCode, deleteIfZero);
    }

    /// <summary>
    /// Resolves the descriptor to its FindParamElement, adjusts its reference count, optionally
    /// deletes it and its empty containers, then records the change for the current test. Lookup
    /// failures are logged and end the call with no change.
    /// </summary>
    public void UpdateElementReference(ElementDescriptor element, bool decrement, bool trackChange, bool refByCode, bool deleteIfZero)
    {
      try
      {
        string searchLog;
        // Passing false leaves the descriptor's stored keys and names untouched.
        FindParamElementsCollection coll = GetParamAndResolveDescriptor(element, false, out searchLog);

        if(coll == null)
        {
          Utils.LogError(ComponentType.ProjectModel, "ProjectElements:UpdateElementReference",
            string.Format("Unable to find the FindParam collection for Element Descriptor '{0}'.\r\nLog:\r\n{1}", 
              element.ToString(), searchLog));
          return;
        }

        if(!coll.Contains(element.FindParamKey))
        {
          Utils.LogError(ComponentType.ProjectModel, "ProjectElements:UpdateElementReference",
            string.Format("Unable to find FindParam key '{0}'", element.FindParamKey));
          return;
        }

        FindParamElement el = coll[element.FindParamKey];

        // Nothing here ever clears this flag, so once set the entry cannot be deleted by a
        // decrement.
        if(refByCode)
        {
          el.ReferencedByCode= true;
        }

        // Captured before any deletion, because RemoveState below drops this state while the
        // holding bin still needs it.
        BrowserState bstate = (BrowserState)_lkgDOMstates[el.LKGKey];

        if(decrement)
        {
          el.RemoveReference();
          // Example: a count of 1 drops to 0, and if the element is not referenced by code and
          // deleteIfZero is true, the entry and its DOM state are removed.
          if(el.ReferenceCount == 0  && !el.ReferencedByCode)
          {
            if(deleteIfZero)
            {
              coll.Remove(el);
							_lkgDOMstates.RemoveState(el.LKGKey);

              // Only when the collection became empty are the enclosing page, frame or region
              // checked for pruning.
              if(coll.Count == 0)
                 CleanupPageElements(element);
            }
          }
        }
        else
        {
          el.AddReference();
        }
        // Descriptors named "independent" are never tracked, and nothing is tracked while no test
        // is open.
        if(trackChange && element.Name != "independent" && 
					Orchestrator.Current.ScenarioExplorer.CurrentTest != null)
        {
          _holdingBin.AddElement(Orchestrator.Current.ScenarioExplorer.CurrentTest, 
            el, (decrement == true ? ElementState.Removed : ElementState.Added),
            bstate);
        }
      }
      catch(Exception ex)
      {
        // Any exception, including one raised by a missing DOM state, is logged and swallowed, so
        // callers get no failure signal.
        Utils.LogError(ComponentType.ProjectModel, "UpdateElementReferece", ex.ToString());
      }



    }

    #region CreateElementDescriptors
    /// <summary>
    /// Builds one descriptor per target through CreateElementDescriptor; keys with a null element
    /// are skipped and absent from the result.
    /// </summary>
    public Dictionary<string, ElementDescriptor> CreateElementDescriptors(PageUri page, Dictionary<string, Element> targets)
    {
      Dictionary<string, ElementDescriptor> descriptors = 
        new Dictionary<string, ElementDescriptor>();
      foreach(string key in targets.Keys)
      {
        if(targets[key] != null)
          descriptors.Add(key, CreateElementDescriptor(key, targets[key], page));
      }
      return descriptors;
    }
    #endregion

    #region ReAddDescriptor
    /// <summary>
    /// Copies an element from another ProjectElements into this one. The source entry is cloned,
    /// its descriptor is resolved against the source tree so its names match there, and both the
    /// clone and the caller's descriptor are restamped with this instance's Id.
    /// </summary>
    public void ReAddDescriptor(ElementDescriptor descriptor, ProjectElements projElements)
    {
      string log;
      FindParamElement el = projElements.GetFindParamElement(descriptor, true, out log);

      // When the source has no matching element, nothing is copied and the caller's descriptor
      // keeps its old SourceKey.
      if(el != null)
      {
        BrowserState state = (BrowserState)(projElements.LKGDOMStates[el.LKGKey]);
        FindParamElement cloned = el.Clone();
        cloned.Descriptor.ResolveDescriptor(projElements);
        cloned.Descriptor.SourceKey = this.Id;
        descriptor.SourceKey = this.Id;
        ReAddElement(cloned, state);
      }
    }

    #endregion

    /// <summary>
    /// Rebuilds the page, frame and region path named by the element's descriptor, creating any
    /// missing level with this dispatcher and raising ItemAdded on its parent collection. A region
    /// under a frame is looked up in the frame's RegionElements, and a region with no frame in the
    /// page's RegionElementsCollection.
    /// </summary>
    public void ReAddElement(FindParamElement fpElement, BrowserState state)
    {
      PageElements pageElements;
      FrameElements frameElements= null;
      RegionElements regionElements= null;
      FindParamElementsCollection coll;

      ElementDescriptor descriptor = fpElement.Descriptor; 
      if(!_pageElements.Contains(descriptor.PageKey))
      {
        pageElements = new PageElements(
          descriptor.PageUri, 
          descriptor.PageKey, 
          descriptor.PageName,
          _dispatcher);
         _pageElements.Add(pageElements);
        _pageElements.InvokeItemAdded(pageElements);

      }
      else
      {
        pageElements = _pageElements[descriptor.PageKey];
      }
      if(descriptor.FrameKey != Guid.Empty)
      {      
        if(!pageElements.FrameElementsCollection.Contains(descriptor.FrameKey))
        {
          frameElements = new FrameElements(
            descriptor.FrameInfo, 
            descriptor.FrameKey, 
            descriptor.FrameName,
            _dispatcher);
          pageElements.FrameElementsCollection.Add(frameElements);
          pageElements.FrameElementsCollection.InvokeItemAdded(frameElements);
        }
        else
        {
          frameElements = pageElements.FrameElementsCollection[descriptor.FrameKey];
        }
        if(descriptor.RegionKey != Guid.Empty)
        {
          if(frameElements.RegionElements.Contains(descriptor.RegionKey))
          {
            regionElements	= frameElements.RegionElements[descriptor.RegionKey];
          }
          else
          {
            regionElements = new RegionElements(
              descriptor.RegionId, 
              descriptor.RegionKey, 
              descriptor.RegionName,
              _dispatcher);
            frameElements.RegionElements.Add(regionElements);
            frameElements.RegionElements.InvokeItemAdded(regionElements);
          }
          coll = regionElements.Elements;
        }
        else
        {
          coll = frameElements.Elements;
        }
      }
      else if(descriptor.RegionKey != Guid.Empty)
      {
        if(pageElements.RegionElementsCollection.Contains(descriptor.RegionKey))
          {
            regionElements	= pageElements.RegionElementsCollection[descriptor.RegionKey];
          }
          else
          {
            regionElements = new RegionElements(
              descriptor.RegionId, 
              descriptor.RegionKey, 
              descriptor.RegionName,
              _dispatcher);
            pageElements.RegionElementsCollection.Add(regionElements);
            pageElements.RegionElementsCollection.InvokeItemAdded(regionElements);
          }
          coll = regionElements.Elements;
      }
      else
      {
        coll = pageElements.Elements;
      }

      // When an entry with the same key already exists, it keeps its identity and gains one
      // reference, and the incoming fpElement is not stored.
      if(coll.Contains(fpElement.Key))
      {
        coll[fpElement.Key].AddReference();
        FindParamElement existingElt = coll[fpElement.Key];
        // The existing entry's LKGKey is set to -1 before UpdateState receives it together with
        // the incoming state.
        existingElt.LKGKey = -1;
        _lkgDOMstates.UpdateState(ref existingElt, state);
      }
      else
      {
        // A new entry gets the dispatcher and its first reference before the state is recorded,
        // and ItemAdded fires last so listeners see a complete element.
        fpElement.SetDispatcher(_dispatcher);
        coll.Add(fpElement);
        fpElement.AddReference();
        _lkgDOMstates.UpdateState(ref fpElement, state);
        coll.InvokeItemAdded(fpElement);
      }
    }

    #region GetFindParamElement / GetFindParam
    /// <summary>
    /// Returns the stored entry, or null after logging when the page, frame, region or FindParam
    /// key cannot be found; resolveDescriptor also rewrites the descriptor's keys and names.
    /// </summary>
    public FindParamElement GetFindParamElement(ElementDescriptor element, 
      bool resolveDescriptor, out string searchOutput)
		{
			FindParamElementsCollection coll = 
				GetParamAndResolveDescriptor(element, resolveDescriptor, out searchOutput);

			if(coll == null)
			{
				Utils.LogError(ComponentType.ProjectModel, "ProjectElements:UpdateElementReference",
					string.Format("Unable to find the FindParam collection for Element Descriptor '{0}'.\r\nLog:\r\n{1}", 
					element.ToString(), searchOutput));
				return null;
			}
			if(!coll.Contains(element.FindParamKey))
			{
				Utils.LogError(ComponentType.ProjectModel, "ProjectElements:UpdateElementReference",
					string.Format("Unable to find FindParam key '{0}'", element.FindParamKey));
				return null;
			}
			return coll[element.FindParamKey];
		}

    /// <summary>
    /// Convenience wrapper that never resolves the descriptor; null means the lookup failed and
    /// searchOutput holds the trace.
    /// </summary>
    public FindParam GetFindParam(ElementDescriptor descriptor, out string searchOutput)
    {
			FindParamElement el = GetFindParamElement(descriptor, false, out searchOutput);
			if(el != null)
			{
				return el.FindParam;
			}
      return null;
    }

	  #endregion

    #endregion


		#region Private Methods
		#region Event Handling
		//--------------------------------------------------------------------------------------------
		void _dispatcher_ElementNameChanged(object sender, ElementNameChangedEventArgs e)
    {
      // Re-raises the dispatcher event with this object as sender, so subscribers never see the
      // dispatcher.
      if(ElementNameChanged != null)
        ElementNameChanged(this, e);
    }
		//--------------------------------------------------------------------------------------------
    void _dispatcher_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Any property change anywhere in the tree marks the whole set of elements dirty.
      _isDirty = true;
      if(ElementsChanged != null)
        ElementsChanged(this, EventArgs.Empty);

    }
		//--------------------------------------------------------------------------------------------
		#endregion

    void Initialize()
    {
      _pageElements = new PageElementsCollection();
      _findParamGenerator = new DefaultFindParamGenerator();
      _lkgDOMstates = new LastKnownGoodDOMStates();
      _holdingBin = new HoldingBin(this);
      // A hash of a new Guid, so two instances are very unlikely but not certain to share an id.
      _id = Guid.NewGuid().GetHashCode();

      InitControlLookup();

    }

		#region CleanupPageElements
		//--------------------------------------------------------------------------------------------
		void CleanupPageElements(ElementDescriptor descriptor)
    {
      // Prunes only the branch named by the descriptor, going at most one level below the page. An
      // empty page is removed whole. Otherwise an empty frame is removed when no region key is
      // set, and an empty region is removed from its frame or its page; a frame left empty after
      // its region is removed stays in place.
      if(_pageElements.Contains(descriptor.PageKey))
      {
        PageElements pageElements = _pageElements[descriptor.PageKey];
        if(pageElements.IsEmpty) // remove it all
        {
          _pageElements.Remove(pageElements.Key);
        }
        else //check for child cleanups
        {
          if(descriptor.FrameKey != Guid.Empty) // try frame
          {
            if(pageElements.FrameElementsCollection.Contains(descriptor.FrameKey))
            {
              FrameElements frameElements = pageElements.FrameElementsCollection[
                descriptor.FrameKey];

              if(descriptor.RegionKey == Guid.Empty)// cleaningup a frame element
              {
                if(frameElements.IsEmpty)
                  pageElements.FrameElementsCollection.Remove(frameElements.Key);
              }
              else // try cleanup a frame region
              {
                if(frameElements.RegionElements.Contains(descriptor.RegionKey))
                {
                  RegionElements regionElements = frameElements.RegionElements[descriptor.RegionKey];
                  if(regionElements.IsEmpty)
                    frameElements.RegionElements.Remove(regionElements.Key);
                }
              }
            }
          }
          else if(descriptor.RegionKey != Guid.Empty)
          {
            if(pageElements.RegionElementsCollection.Contains(descriptor.RegionKey))
            {
              RegionElements regionElements = pageElements.RegionElementsCollection[descriptor.RegionKey];
              if(regionElements.IsEmpty)
                pageElements.RegionElementsCollection.Remove(regionElements.Key);
            } 
          }
        }
      }
    }
		//--------------------------------------------------------------------------------------------
		#endregion

    #region CreateElementDescriptor
    internal ElementDescriptor CreateElementDescriptor(string name, Element element, 
			PageUri ownerPage)
    {
      // The key produced by the generator becomes the initial friendly name, and the control type
      // comes from the element's tag and input type.
      string regionId;
      string key;
			FindParam fp = BuildFindParamInternal(element, out key, out regionId);

			return AddElementFromValues(name, key, fp, ownerPage, element.OwnerBrowser.FrameInfo, regionId,
				GetControlType(element.TagName, element.InputElementType), null);
    }

		/// <summary>
		/// Stores a FindParam under the matching page, frame and region, creating missing levels,
		/// and returns a descriptor for it. Identical parameters hash to the same key, so a second
		/// call reuses the entry and returns a clone of its descriptor under the new name. No
		/// reference is added here.
		/// </summary>
		public ElementDescriptor AddElementFromValues(string name, string initFriendlyName, FindParam param,
			PageUri pageUri, FrameInfo frame, string regionId, Type controlType, BrowserState bstate)
		{
      ElementDescriptor descriptor; 


      FindParamKeys keys= new FindParamKeys();

			// This hash is the entry's key in its collection, so it also decides which parameters
			// count as duplicates.
			int key = FindParamElement.GenerateUniqueHashCode(param);
      FindParamElementsCollection coll = LocateFindParamCollectionByValue(pageUri, 
        frame, regionId, true, _dispatcher, ref keys);

      FindParamElement fpElement =
        coll.GetOrCreateNew(key, true, InvokeRecognize, false, _dispatcher);
		
      // A null Descriptor shows that GetOrCreateNew has just created the entry, which must now be
      // initialised and announced.
      if(fpElement.Descriptor == null)
      {
        descriptor = new ElementDescriptor(name, fpElement.Key, keys.PageKey, keys.FrameKey, keys.RegionKey, controlType, _id);
        // The friendly name may gain a numeric suffix; the descriptor name passed in is used as
        // given.
        descriptor.FindParamName = EnsureUniqueName(initFriendlyName, coll);
				fpElement.Init(descriptor.FindParamName, descriptor, param, key);
        coll.InvokeItemAdded(fpElement);
      }
      else
      {
        descriptor = fpElement.Descriptor.Clone(name);
      }

      BrowserState state = bstate;
      // Without a supplied state, the live recorder's DOM state is used, taken from the matching
      // frame when a frame is given; this needs an active recording surface.
      if(state == null) 
      {
        if(frame != null)
          state = ((DesignerBrowser)Orchestrator.Current.RecordingSurface.Recorder.DesignerBrowser.Frames[frame]).GetDomState;
        else
          state = Orchestrator.Current.RecordingSurface.Recorder.DesignerBrowser.GetDomState;
      }
      _lkgDOMstates.UpdateState(ref fpElement, state);
      return descriptor;

    }
    #endregion

    /// <summary>
    /// Walks page, then frame, then region using the descriptor's keys, and logs each step to the
    /// search output. Null is returned when any level is missing, including a region key absent
    /// under a frame, which adds no line of its own. With resolveDescriptor set, the descriptor's
    /// keys and names are refreshed from the containers found.
    /// </summary>
    internal FindParamElementsCollection GetParamAndResolveDescriptor(ElementDescriptor descriptor, 
      bool resolveDescriptor, out string search )
    {
			StringBuilder searchOutput = new StringBuilder();
      FindParamElementsCollection container = null;

			PageElements pageElements = null;
			FrameElements frameElements = null;
			RegionElements regionElements = null;

      if(_pageElements.Contains(descriptor.PageKey))
      {
        pageElements = _pageElements[descriptor.PageKey];

				searchOutput.AppendLine("Found page : " + pageElements.Page.ToString());

        if(descriptor.FrameKey != Guid.Empty)
        {
          if(pageElements.FrameElementsCollection.Contains(descriptor.FrameKey))
          {
            frameElements = pageElements.FrameElementsCollection[
              descriptor.FrameKey];

						searchOutput.AppendLine("Found frame : " + frameElements.FrameInfo.ToString());

            if(descriptor.RegionKey != System.Guid.Empty)
            {
              if(frameElements.RegionElements.Contains(descriptor.RegionKey))
              {
                regionElements = frameElements.RegionElements[
                  descriptor.RegionKey];
								
								searchOutput.AppendLine("Found region : " + regionElements.Region);

								container = regionElements.Elements;
              }
            }
            else
            {
              container = frameElements.Elements;
            }
          }
					else
					{
						searchOutput.AppendLine(string.Format("Unable to find frame with key '{0}'", descriptor.FrameKey));
					}
        }
        else if(descriptor.RegionKey != Guid.Empty)
        {
          if(pageElements.RegionElementsCollection.Contains(descriptor.RegionKey))
          {
            regionElements = pageElements.RegionElementsCollection[
              descriptor.RegionKey];
						
						searchOutput.AppendLine("Found region : " + regionElements.Region);

						container = regionElements.Elements;
          }
					else
					{
						searchOutput.AppendLine(string.Format("Unable to find region with key '{0}'", descriptor.RegionKey));
					}
        }
        else
        {
          container = pageElements.Elements;
        }
      }
			else
			{
				searchOutput.AppendLine(string.Format("Unable to find page with key '{0}'", descriptor.PageKey));
			}

      if(container == null)
			{
				searchOutput.AppendLine("Failed to location the FindParamCollection.");
			}
      // Only if container is not null
			//
      else if(resolveDescriptor)
      {
				searchOutput.AppendLine("Resolving keys...");
				// Stays empty when the FindParam key is not found, and the descriptor is still
				// updated below with that empty name.
				string nameKey = string.Empty;

				if(container.Contains(descriptor.FindParamKey))
				{
					FindParamElement fpel = container[descriptor.FindParamKey];
					nameKey = fpel.FriendlyName;

					searchOutput.AppendLine("Resolved FindParam key name :" + nameKey);
				}
				else
				{
					searchOutput.AppendLine(string.Format("Unable to find FindParam key '{0}'", descriptor.FindParamKey));
					// This makes the caller treat the lookup as failed even though the descriptor
					// is updated next.
					container = null; // Set to null, so we can't chose this one.
				}
        descriptor.UpdateKeyValueAndNames(pageElements.Page, frameElements == null ? null : frameElements.FrameInfo,
          regionElements == null ? string.Empty  : regionElements.Region,
					nameKey, pageElements.FriendlyName,
          frameElements == null ? string.Empty : frameElements.FriendlyName, 
          regionElements == null ? string.Empty : regionElements.FriendlyName);
      }

			search = searchOutput.ToString();

      return container;
    }


    /// <summary>
    /// Fills keys by reference as each level is found or created; with createNew false, a missing
    /// level gives null.
    /// </summary>
    FindParamElementsCollection LocateFindParamCollectionByValue(PageUri pageUri, 
      FrameInfo frame, string regionId, bool createNew, 
      EventDispatcher events, ref FindParamKeys keys)
    {
      PageElements pageElements = _pageElements.GetOrCreateNew(pageUri, createNew, InvokeRecognize, events);
      keys.PageKey = pageElements.Key;

      if(pageElements != null)
      {
        FindParamElementsCollection fullCol = pageElements.GetOrCreateNewFindParamCollection(
          regionId, frame, createNew, events, ref keys);

        if(fullCol != null)
        {
          return fullCol;
        }
      }

      return null;
    }

    /// <summary>
    /// Requires a current test, whose project's selected identification scheme drives the
    /// generator. When test regions are detected automatically and the element lies in one, HTML
    /// find parameters are re-indexed relative to that region. Example: an occurrence of 3 gives
    /// TagIndex 2 and key "input_2" for an input tag.
    /// </summary>
    private FindParam BuildFindParamInternal(Element e, out string key, out string regionId)
		{
			regionId = string.Empty;
      _findParamGenerator.Scheme = Orchestrator.Current.ScenarioExplorer.CurrentTest.
        Project.UserSettings.IdentificationOptionSchemes[Orchestrator.Current.ScenarioExplorer.CurrentTest.
        Project.UserSettings.SelectedIdentificationScheme];;
      FindParam fp = _findParamGenerator.BuildFindParam(e, out key);

			if(_findParamGenerator.Scheme.AutoDetectTestRegions)
			{
				TestRegion rgn = TestRegion.GetContainerRegion(e);
				if(rgn != null)
				{
					regionId = rgn.Id;
					if(fp.Type == FindType.Html)
					{
						int occurence = Identification.GetTagNameOccurrence(e, rgn.Element);
						fp.TagIndex = occurence - 1;
						key = e.TagName + "_" + fp.TagIndex;
 					}
				}
			}

      return fp;
    }

    /// <summary>
    /// Both "td" and "th" map to HtmlTableCell; the plain "input" entry is only reached for an
    /// input whose type is None.
    /// </summary>
    void InitControlLookup()
    {
      _controlTypeLookup = new Dictionary<string, Type>();
      _controlTypeLookup.Add("a", typeof(HtmlAnchor));
      _controlTypeLookup.Add("button", typeof(HtmlButton));
      _controlTypeLookup.Add("div", typeof(HtmlDiv));
      _controlTypeLookup.Add("form", typeof(HtmlForm));
      _controlTypeLookup.Add("img", typeof(HtmlImage));
      _controlTypeLookup.Add("input-button", typeof(HtmlInputButton));
      _controlTypeLookup.Add("input-checkbox", typeof(HtmlInputCheckBox));
      _controlTypeLookup.Add("input-file", typeof(HtmlInputFile));
      _controlTypeLookup.Add("input-hidden", typeof(HtmlInputHidden));
      _controlTypeLookup.Add("input-image", typeof(HtmlInputImage));
      _controlTypeLookup.Add("input-password", typeof(HtmlInputPassword));
      _controlTypeLookup.Add("input-radio", typeof(HtmlInputRadioButton));
      _controlTypeLookup.Add("input-reset", typeof(HtmlInputReset));
      _controlTypeLookup.Add("input-submit", typeof(HtmlInputSubmit));
      _controlTypeLookup.Add("input-text", typeof(HtmlInputText));
      _controlTypeLookup.Add("option", typeof(HtmlOption));
      _controlTypeLookup.Add("select", typeof(HtmlSelect));
      _controlTypeLookup.Add("span", typeof(HtmlSpan));
      _controlTypeLookup.Add("table", typeof(HtmlTable));
      _controlTypeLookup.Add("td", typeof(HtmlTableCell));
      _controlTypeLookup.Add("th", typeof(HtmlTableCell));
      _controlTypeLookup.Add("tr", typeof(HtmlTableRow));
      _controlTypeLookup.Add("textarea", typeof(HtmlTextArea));
      _controlTypeLookup.Add("input", typeof(HtmlInputControl));
    }

    /// <summary>
    /// Typed inputs build a lower-case key such as "input-text" from the enum name; other tags use
    /// the tag name unchanged. Unknown keys fall back to HtmlControl, not to the plain "input"
    /// entry.
    /// </summary>
    Type GetControlType(string tagName, InputElementType type)
    {
      string key;
      if(type == InputElementType.None)
        key = tagName;
      else
        key = tagName.ToLower() + "-" + type.ToString().ToLower();

      if(_controlTypeLookup.ContainsKey(key))
        return _controlTypeLookup[key];
      else
        return typeof(HtmlControl);
    }

    /// <summary>
    /// Tries name, then name_0, name_1 and so on. After the candidate name_50 is generated the
    /// counter passes 50 and the loop stops, returning name_50 without checking whether it is
    /// taken.
    /// </summary>
    private string EnsureUniqueName(string name, FindParamElementsCollection collection)
    {
      int cnt= 0;
      string newName = name;
      while(collection.GetItemByName(newName) != null)
      {
        newName= string.Format("{0}_{1}", name, cnt.ToString());
        cnt++;
        if(cnt > 50)
          break;
      }
      return newName;

    }

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Runs Initialize through this() first, then replaces the tree, the states and the id with
		/// the stored values; the dispatcher stays null.
		/// </summary>
		public ProjectElements(SerializationInfo info, StreamingContext context) 
			:this()
		{
      _pageElements= (PageElementsCollection)
				info.GetValue("pageElements", typeof(PageElementsCollection));
      _lkgDOMstates = (LastKnownGoodDOMStates)
				info.GetValue("lkgDomStates", typeof(LastKnownGoodDOMStates));
      // ContainedKeysInfo is stored as a separate value and reattached after the states are read,
      // so it must be saved alongside them.
      _lkgDOMstates.ContainedKeysInfo= 
				(Dictionary<int, int>)info.GetValue("ContainedKeysInfo", typeof(Dictionary<int, int>));
      _id = info.GetInt32("Id");
		}
		/// <summary>
		/// The value names written here must match the names read by the constructor above.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("pageElements", _pageElements);
			info.AddValue("lkgDomStates", _lkgDOMstates);
			info.AddValue("ContainedKeysInfo", _lkgDOMstates.ContainedKeysInfo);
			info.AddValue("Id",_id );
		}

		#endregion

	}
	//----------------------------------------------------------------------------------------------
	#endregion
}
