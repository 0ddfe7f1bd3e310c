/*
 * Guid-keyed collection of page element groups, looked up by PageUri equality and created under a
 * name unique among the pages. InitDisaptcher attaches the dispatcher again to each page's
 * elements, frame and region collections, and IsEmpty treats pages with no content as absent.
 */
using System;

namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    [Serializable]
    internal class PageElementsCollection : BaseKeyedCollection<PageUri, PageElements>
    {
        public PageElementsCollection()
            : base()
        {
        }

        protected override Guid GetKeyForItem(PageElements item)
        {
            return item.Key;
        }

        public override void InitDisaptcher(EventDispatcher dispatcher)
        {
            base.InitDisaptcher(dispatcher);
            foreach (PageElements page in this)
            {
                page.Elements.InitDisaptcher(dispatcher);
                page.FrameElementsCollection.InitDisaptcher(dispatcher);
                page.RegionElementsCollection.InitDisaptcher(dispatcher);
            }
        }

        public override bool IsEmpty
        {
            get
            {
                foreach (PageElements item in this.Items)
                {
                    if (item.IsEmpty == false)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Suffixes a taken friendly name with a counter: with "Home" taken it tries "Home_0",
        /// "Home_1" and so on; after "Home_50" the loop stops even if that name is also taken.
        /// </summary>
        protected override PageElements CreateNew(PageUri key, EventDispatcher events)
        {
            string name = key.GetFriendlyName();

            int i = 0;
            while (this.GetItemByName(name) != null)
            {
                name = string.Format("{0}_{1}", key.GetFriendlyName(), i.ToString());
                i++;

                // we expect users to have few frames/pages so if we ever reach this point
                // we would like to break to prevent infinite loop.
                if (i > 50)
                    break;
            }

            // The chosen name is written into the passed PageUri's Title, so the caller's key
            // object is changed.
            key.Title = name;

            return new PageElements(key, events);
        }

        /// <summary>
        /// Linear scan using PageUri.Equals; the first match wins and a miss returns Guid.Empty.
        /// </summary>
        public override Guid ContainsItem(PageUri item)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this.Items[i].Page.Equals(item))
                {
                    return this.Items[i].Key;
                }
            }

            return Guid.Empty;
        }
    }
}
