/*
 * Base for Guid-keyed element collections whose items are looked up by an associated value of type
 * ICollectionItem rather than by key. Subclasses supply GetKeyForItem, ContainsItem, which returns
 * the matching item's key or Guid.Empty, and CreateNew; GetOrCreateNew and TryGet build on these.
 * Additions, recognitions and removals raise events to subscribers, and additions and removals
 * also notify the EventDispatcher set by InitDisaptcher. Handlers and the dispatcher are not
 * serialized, so they must be attached again after loading.
 */
using System;
using System.Collections.ObjectModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using mshtml;
using ArtOfTest.WebAii.Design.Interop;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.EventArguments;

namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    [Serializable]
    internal abstract class BaseKeyedCollection<ICollectionItem, TItem> : KeyedCollection<Guid, TItem>, IElementValidate
        where TItem : IElementValidate
    {
        /// <summary>
        /// NonSerialized backing fields behind the custom event accessors, so subscribers are not
        /// written out with the collection.
        /// </summary>
        [NonSerialized]
        private EventHandler<KeyedElementsCollectionEventArgs<TItem>> _itemAdded;
        [NonSerialized]
        private EventHandler<KeyedElementsCollectionEventArgs<TItem>> _itemRecognized;
        [NonSerialized]
        private EventHandler<KeyedElementsCollectionEventArgs<TItem>> _itemRemoved;
        [NonSerialized]
        private EventDispatcher _events;

        protected abstract TItem CreateNew(ICollectionItem item, EventDispatcher events);
        public abstract Guid ContainsItem(ICollectionItem item);

        public event EventHandler<KeyedElementsCollectionEventArgs<TItem>> ItemAdded { add { _itemAdded += value; } remove { _itemAdded -= value; } }
        public event EventHandler<KeyedElementsCollectionEventArgs<TItem>> ItemRecognized { add { _itemRecognized += value; } remove { _itemRecognized -= value; } }
        public event EventHandler<KeyedElementsCollectionEventArgs<TItem>> ItemRemoved { add { _itemRemoved += value; } remove { _itemRemoved -= value; } }

        public BaseKeyedCollection()
            : base()
        {
        }

        public TItem GetOrCreateNew(ICollectionItem associatedItem, bool createNew, bool invokeRecognize, EventDispatcher events)
        {
            return GetOrCreateNew(associatedItem, createNew, invokeRecognize, true, events);
        }

        /// <summary>
        /// Returns the existing item for associatedItem, raising ItemRecognized if asked;
        /// otherwise, when createNew is true, creates, adds and optionally announces a new one.
        /// Null input, or a miss with createNew false, returns default(TItem).
        /// </summary>
        public TItem GetOrCreateNew(ICollectionItem associatedItem, bool createNew, bool invokeRecognize, bool invokeItemAdded, EventDispatcher events)
        {
            if (associatedItem == null)
                return default(TItem);

            Guid key = ContainsItem(associatedItem);
            if (key != Guid.Empty)
            {
                TItem item = base[key];
                if (invokeRecognize)
                    OnItemRecognized(new KeyedElementsCollectionEventArgs<TItem>(item, this.IndexOf(item)));

                return item;
            }
            else if (createNew)
            {
                TItem item = CreateNew(associatedItem, events);
                // Add keys the item through GetKeyForItem and throws if that key is already
                // present.
                this.Add(item);

                if (invokeItemAdded)
                    OnItemAdded(new KeyedElementsCollectionEventArgs<TItem>(item, this.IndexOf(item)));

                return item;
            }

            return default(TItem);
        }

        /// <summary>
        /// Works only when TItem implements ICustomNamedElement; returns the first item whose
        /// custom name equals name exactly (case-sensitive), otherwise default(TItem).
        /// </summary>
        public TItem GetItemByName(string name)
        {
            if (typeof(ICustomNamedElement).IsAssignableFrom(typeof(TItem)))
            {
                foreach (TItem item in this.Items)
                {
                    if ((item as ICustomNamedElement).GetCustomName() == name)
                        return item;
                }
            }

            return default(TItem);
        }

        public void InvokeItemAdded(TItem item)
        {
            OnItemAdded(new KeyedElementsCollectionEventArgs<TItem>(item, this.IndexOf(item)));
        }

        public void InvokeItemRecognized(TItem item)
        {
            OnItemRecognized(new KeyedElementsCollectionEventArgs<TItem>(item, this.IndexOf(item)));
        }

        /// <summary>
        /// Same lookup as GetOrCreateNew without creating anything or raising events; returns false
        /// for null or unknown items.
        /// </summary>
        public bool TryGet(ICollectionItem item, out TItem owner)
        {
            owner = default(TItem);
            if (item == null)
                return false;

            Guid key = ContainsItem(item);
            if (key == Guid.Empty)
                return false;

            owner = base[key];
            return true;
        }

        /// <summary>
        /// Captures the item before removal so ItemRemoved carries it with its former index. Remove
        /// and RemoveAt come through here, but Clear does not, so clearing raises no ItemRemoved.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            TItem removed = this.Items[index];
            base.RemoveItem(index);
            OnItemRemoved(new KeyedElementsCollectionEventArgs<TItem>(removed, index));
        }

        public virtual bool IsEmpty
        {
            get
            {
                return this.Count == 0;
            }
        }

        public virtual void InitDisaptcher(EventDispatcher dispatcher)
        {
            _events = dispatcher;
        }

        /// <summary>
        /// Dispatcher notifications are named "ItemAdded" and "ItemRemoved"; recognition notifies
        /// direct subscribers alone.
        /// </summary>
        protected virtual void OnItemAdded(KeyedElementsCollectionEventArgs<TItem> item)
        {
            if (_itemAdded != null)
                _itemAdded(this, item);

            if (_events != null)
                _events.InvokeOnPropertyChanged("ItemAdded");
        }

        protected virtual void OnItemRecognized(KeyedElementsCollectionEventArgs<TItem> item)
        {
            if (_itemRecognized != null)
                _itemRecognized(this, item);
        }

        protected virtual void OnItemRemoved(KeyedElementsCollectionEventArgs<TItem> item)
        {
            if (_itemRemoved != null)
                _itemRemoved(this, item);

            if (_events != null)
                _events.InvokeOnPropertyChanged("ItemRemoved");
        }

        /// <summary>
        /// Forwards the same frame, region and page to every item; region and frame groups may
        /// substitute their own.
        /// </summary>
        public void ValidateElement(FrameInfo frame, string regionId, DesignerBrowser page)
        {
            foreach (TItem item in this.Items)
            {
                item.ValidateElement(frame, regionId, page);
            }
        }
    }
}
