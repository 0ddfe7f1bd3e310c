/*
 * Wraps a tree list in the page as a test control and reads its state through script calls on the
 * client object that `$find` returns for the control's ID. The outer div is found by a class
 * match. `AssignElement` checks once for a scrolling data div and, only when there is one, for a
 * scroller div, and stores both results as flags. Every item list goes through `FindItems`, which
 * first calls `get_dataItems()` on the client and then searches descendants with a predicate.
 * `DataItems` picks its parent test from the scrolling flag, so it depends on `AssignElement`
 * having run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Control object that represents RadTreeList.
    /// </summary>
    public class RadTreeList : HtmlContainerControl
    {
        #region Fields

        /// <summary>
        /// The list fields hold only the latest query result. Every getter queries again on each
        /// access.
        /// </summary>
        HtmlFindExpression treeListLocator;
        IndexesCollection selectedIndexes;
        IList<TreeListDataItem> dataItems;
        IList<TreeListDataItem> selectedItems;
        IList<TreeListDataItem> expandedItems;
        IList<TreeListDataItem> liteExpandedItems;
        IList<TreeListDataItem> editedItems;

        /// <summary>
        /// Stays false until `AssignElement` finds a div whose class contains `rtlDataDiv`, and is
        /// not checked again afterwards.
        /// </summary>
        bool isScrollingEnabled;
        /// <summary>
        /// Only checked when scrolling is enabled, so it stays false for a tree list without a data
        /// div even if a scroller div exists.
        /// </summary>
        bool areStaticHeadersEnabled;
        #endregion

        #region Constructors

        public RadTreeList()
        {
            // Both constructors build the locator, so `LocatorExpression` has a value whether or
            // not an element is passed in.
            InitializeTreeListLocator();
        }

        public RadTreeList(Element element)
            : base(element)
        {
            InitializeTreeListLocator();
        }

        #endregion

        #region Properties

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.treeListLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // With an ID of "TreeList1" this gives "$find('TreeList1')".
                return string.Format("$find('{0}')", this.ID);
            }
        }

        public string Skin
        {
            get { return CallMethod<string>("Skin"); }
        }

        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // The client's numeric render mode is mapped to the enum, for example 2 gives
                    // `Lightweight`; 0 or any number above 4 falls through to `Classic`.
                    int renderMode = CallMethod<int>("get_renderMode()");
                    RenderMode returnedRenderMode = RenderMode.Classic;
                    switch (renderMode)
                    {
                        case 1: return RenderMode.Classic;
                        case 2: return RenderMode.Lightweight;
                        case 3: return RenderMode.Native;
                        case 4: return RenderMode.Mobile;
                        default: break;
                    }

                    return returnedRenderMode;
                }
                catch (Exception e)
                {
                    // Only an exception whose type is exactly `System.Exception`, not a subclass,
                    // is turned into `Classic`; every other exception is thrown again to the
                    // caller.
                    if (e.GetType().Equals(typeof(System.Exception)))
                    {
                        return RenderMode.Classic;
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a list of all indexes to all selected items on the TreeList.
        /// </summary>
        public IndexesCollection SelectedIndexes
        {
            get
            {
                // A new collection is built on each read, so an earlier result is not changed by
                // later reads.
                this.selectedIndexes = new IndexesCollection();

                // The client array is joined with commas, so selected rows 0 and 3 give "0,3",
                // which becomes [0, 3]; no selection gives "", which splits into one empty piece.
                string[] indexes =
                    this.CallMethod<string>("get_selectedIndexes().toString()").Split(new char[] { ',' });

                foreach (string index in indexes)
                {
                    // Skips the single empty piece that an empty selection produces, so the result
                    // is then an empty collection.
                    if (!(index == string.Empty))
                    {
                        // `int.Parse` throws `FormatException` if the client returns a piece that
                        // is not a whole number.
                        this.selectedIndexes.Add(int.Parse(index));
                    }
                }

                return this.selectedIndexes;
            }
        }

        public IList<TreeListDataItem> DataItems
        {
            get
            {
                // Without scrolling, rows count as data items when their parent div is the tree
                // list itself. With scrolling, the rows sit inside the `rtlDataDiv` div, so that
                // class is tested instead.
                if (!this.isScrollingEnabled)
                {
                    return this.dataItems = this.FindItems(delegate(TreeListDataItem item)
                    {
                        return item.Parent<HtmlDiv>().ID.Equals(this.ID);
                    });
                }
                else
                {
                    return this.dataItems = this.FindItems(delegate(TreeListDataItem item)
                    {
                        return item.Parent<HtmlDiv>().CssClass.Equals("rtlDataDiv");
                    });
                }
            }
        }

        public IList<TreeListDataItem> SelectedItems
        {
            get
            {
                // Filters by each item's own `Selected` flag rather than by `SelectedIndexes`. The
                // search runs again on every read.
                this.selectedItems = this.FindItems(delegate(TreeListDataItem item)
                {
                    return item.Selected;
                });

                return this.selectedItems;
            }
        }

        public IList<TreeListDataItem> EditedItems
        {
            get
            {
                // Keeps the rows whose `Edited` flag is set, using the same search path as the
                // other item lists.
                this.editedItems = this.FindItems(delegate(TreeListDataItem item)
                {
                    return item.Edited;
                });

                return this.editedItems;
            }
        }

        public IList<TreeListDataItem> ExpandedItems
        {
            get
            {
                // `ExpandedItems` and `LiteExpandedItems` test different item flags, so the two
                // lists can differ for the same tree list.
                this.expandedItems = this.FindItems(delegate(TreeListDataItem item)
                {
                    return item.Expanded;
                });

                return this.expandedItems;
            }
        }

        public IList<TreeListDataItem> LiteExpandedItems
        {
            get
            {
                this.liteExpandedItems = this.FindItems(delegate(TreeListDataItem item)
                {
                    return item.LiteExpanded;
                });

                return this.liteExpandedItems;
            }
        }

        public int CurrentPageIndex
        {
            get { return CallMethod<int>("get_currentPageIndex();"); }
        }

        public string PagerMode
        {
            get { return CallMethod<string>("_data._pagerMode;"); }
        }

        public TreeListPager Pager
        {
            get
            {
                // Takes the first descendant whose class contains `rtlPager`; the pager is
                // searched again on every read.
                return Find.ByAttributes<TreeListPager>(new string[] { "class=~rtlPager" });
            }
        }

        public bool AllowRowSelection
        {
            get { return CallMethod<bool>("_clientSettings._selecting._allowItemSelection;"); }
        }

        public bool AllowToggleSelection
        {
            get { return CallMethod<bool>("_clientSettings._selecting._allowToggleSelection"); }
        }

        public bool IsScrollingEnabled
        {
            get { return this.isScrollingEnabled; }
        }

        public bool StaticHeadersEnabled
        {
            get { return this.areStaticHeadersEnabled; }
        }

        public bool AllowColumnsReorder
        {
            get { return this.CallMethod<bool>("get_clientSettings()._reordering._allowColumnsReorder", false); }
        }

        public bool ReorderColumnsOnClient
        {
            get { return this.CallMethod<bool>("get_clientSettings()._reordering._reorderColumnsOnClient", false); }
        }

        public bool AllowColumnResize
        {
            get { return this.CallMethod<bool>("get_clientSettings()._resizing._allowColumnResize", false); }
        }

        public bool EnableRealTimeResize
        {
            get { return this.CallMethod<bool>("get_clientSettings()._resizing._enableRealTimeResize", false); }
        }

        public ResizeModes ResizeMode
        {
            get
            {
                // 0 maps to `NoScroll`, 1 to `AllowScroll` and 2 to `ResizeTreeList`; any other
                // value also gives `NoScroll`.
                int resizeMode = this.CallMethod<int>("get_clientSettings()._resizing._resizeMode", 0);
                ResizeModes modes;

                switch (resizeMode)
                {
                    case 0:
                        modes = ResizeModes.NoScroll;
                        break;
                    case 1:
                        modes = ResizeModes.AllowScroll;
                        break;
                    case 2:
                        modes = ResizeModes.ResizeTreeList;
                        break;
                    default:
                        modes = ResizeModes.NoScroll;
                        break;
                }

                return modes;
            }
        }
        #endregion

        #region Methods

        public override void AssignElement(Element e)
        {
            // The base assignment comes first so that `Find` searches the newly assigned element
            // when the flags are set below.
            base.AssignElement(e);

            try
            {
                if (this.ValidateControl())
                {
                    this.InitializeScrollingEnabled();

                    // The static-header check depends on the scrolling flag, so the two
                    // initializers must run in this order.
                    if (this.IsScrollingEnabled)
                    {
                        this.InitializeStaticHeadersEnabled();
                    }
                }
            }
            catch (Exception exception)
            {
                // The failure is reported first and then rethrown with `throw;`, which keeps the
                // original stack trace.
                AssignFailed(exception);

                throw;
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Returns a IList of TreeListDataItems found using custom predicate.
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IList<TreeListDataItem> FindItems(Predicate<TreeListDataItem> predicate)
        {
            // The return value of `get_dataItems()` is ignored; the call is made on the client
            // before each search.
            InitializeDataItems();
            // Each call returns a new list built from this search, so it does not change when the
            // page changes later.
            return new List<TreeListDataItem>(this.Find.AllByCustom(predicate));
        }

        /// <summary>
        /// Selects all rows.
        /// </summary>
        public void SelectAllItems()
        {
            this.CallMethod<string>("selectAllItems()");
            // Refreshes the control after the client selects all rows, so later searches see the
            // updated DOM.
            this.Refresh();
        }

        #region Helper methods

        private void InitializeDataItems()
        {
            this.CallMethod("get_dataItems()");
        }

        private void InitializeScrollingEnabled()
        {
            HtmlFindExpression scrollerLocator = new HtmlFindExpression(
                new string[] { "class=~rtlDataDiv", "TagName=div" });

            // True when any div under the control has a class containing `rtlDataDiv`.
            this.isScrollingEnabled = (this.Find.ByExpression<HtmlDiv>(scrollerLocator) == null) ? false : true;
        }

        private void InitializeStaticHeadersEnabled()
        {
            HtmlFindExpression scrollerLocator = new HtmlFindExpression(
                new string[] { "class=~rtlScroller", "TagName=div" });

            // True when any div under the control has a class containing `rtlScroller`.
            this.areStaticHeadersEnabled = (this.Find.ByExpression<HtmlDiv>(scrollerLocator) == null) ? false : true;
        }

        private void InitializeTreeListLocator()
        {
            // The `=~` test checks that the class contains the text, so any value that continues
            // after the `RadTreeList_` prefix still matches.
            this.treeListLocator = new HtmlFindExpression(
                new string[] { "class=~RadTreeList RadTreeList_",
                "TagName=div" });
        }

        #endregion

        #endregion
    }
}
