/*
 * Keys document references by their uniqueId and keeps a side list of the unique ids of the frames
 * those references carry, appended on insert and emptied on clear.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    class UniqueKeyedFramesCollection : KeyedCollection<string, HtmlDocumentReference>
    {
        List<string> _frameUniqueIds;

        public UniqueKeyedFramesCollection()
        {
            _frameUniqueIds = new List<string>();
        }

        protected override string GetKeyForItem(HtmlDocumentReference item)
        {
            return item.uniqueId;
        }

        protected override void InsertItem(int index, HtmlDocumentReference item)
        {
            // The base insert runs first, so an item with a duplicate uniqueId throws before its
            // frame id is recorded.
            base.InsertItem(index, item);

            // References with no Frame are still stored but add no id, so the list can be shorter
            // than the collection.
            if (item.Frame != null)
            {
                _frameUniqueIds.Add(item.Frame.UniqueId);
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _frameUniqueIds.Clear();
        }

        public List<string> FrameUniqueIds
        {
            get { return _frameUniqueIds; }
        }
    }
}
