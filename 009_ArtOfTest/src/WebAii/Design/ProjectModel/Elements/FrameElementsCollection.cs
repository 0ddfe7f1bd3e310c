/*
 * Holds the FrameElements of one page keyed by Guid. It finds entries by comparing FrameInfo
 * values, builds new entries from a copy of the given FrameInfo, and passes a dispatcher down to
 * each frame's nested collections.
 */
namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    using System;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Interop;
    using ArtOfTest.WebAii.ObjectModel;

    [Serializable()]
    internal class FrameElementsCollection : BaseKeyedCollection<FrameInfo, FrameElements>
    {
        public FrameElementsCollection() { }

        #region Overrides

        protected override Guid GetKeyForItem(FrameElements item)
        {
            return item.Key;
        }
        protected override FrameElements CreateNew(FrameInfo key, EventDispatcher events)
        {
            // The stored entry gets its own FrameInfo built from id, name and index, rather than
            // sharing the caller's instance.
            FrameInfo cloneKey = new FrameInfo(key.Id, key.Name, key.Index);
            return new FrameElements(cloneKey, events);
           
        }

        public override Guid ContainsItem(FrameInfo item)
        {
            // Linear search using FrameInfo.Equals; Guid.Empty means no frame matched.
            for (int i = 0; i < this.Count; i++)
            {
                if (this.Items[i].FrameInfo.Equals(item))
                    return this.Items[i].Key;
            }
            return Guid.Empty;
        }


        #endregion

        /// <summary>
        /// Each frame's element and region collections get the same dispatcher as the collection
        /// itself.
        /// </summary>
        public override void InitDisaptcher(EventDispatcher dispatcher)
        {
            base.InitDisaptcher(dispatcher);
            foreach (FrameElements frame in this)
            {
                frame.Elements.InitDisaptcher(dispatcher);
                frame.RegionElements.InitDisaptcher(dispatcher);
            }
        }

        public override bool IsEmpty
        {
            get
            {
                // Counts as empty when there are no frames, or when every frame reports itself
                // empty.
                foreach (FrameElements item in this.Items)
                {
                    if (!item.IsEmpty)
                        return false;
                }
                return true;
            }
        }
    }
}
