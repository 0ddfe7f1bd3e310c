using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Collections.Generic;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A custom control that represents Telerik's RadGrid control.
    /// <seealso cref="Telerik.WebAii.Controls.Html.GridGroupPanel"/>
    /// </summary>
    public class RadGrid : HtmlContainerControl
    {
        #region Fields (3)

        // Locators
        private bool areStaticHeadersEnabled;
        private bool isScrollingEnabled;
        private HtmlFindExpression gridLocator;
        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Constructs a RadGrid
        /// </summary>
        public RadGrid()
        {
            InitializeGridLocator();
        }
        /// <summary>
        /// Constructs a RadGrid with an element
        /// </summary>
        /// <param name="element"></param>
        public RadGrid(Element element)
            : base(element)
        {
            InitializeGridLocator();
        }

        #endregion Constructors

        /// <summary>
        /// Overrides control's LocatorExpression so you can make use of control.Find, faster.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return gridLocator; }
        }

        /// <summary>
        /// RO - Gets the client side locator used for getting the Client object of this control.
        /// </summary>
        /// <returns></returns>
        public override string ClientSideLocator
        {
            // The client object is looked up by ID through $find, and the client-side properties
            // below are read from that object.
            get { return string.Format("$find('{0}')", ID); }
        }

        /// <summary>
        /// RO - Gets the count of all edited items if EditMode = Batch.
        /// </summary>
        /// <returns></returns>
        public int EditedItemCount
        {
            // This reads an internal client array, so the value is only meaningful when the grid
            // uses batch editing.
            get { return CallMethod<int>("_editIndexes.length"); }
        }

        /// <summary>
        /// RO - Gets the number of all detail tables.
        /// </summary>
        /// <returns></returns>
        public int DetailTableCount
        {
            get { return CallMethod<int>("get_detailTables().length"); }
        }

        /// <summary>
        /// RO - Gets a boolean indicating whether row selection is allowed on client.
        /// </summary>
        /// <returns></returns>
        public bool AllowRowSelection
        {
            // The second argument is used as the fallback value. AllowMultiRowSelection passes
            // none, so its failure behaviour is left to CallMethod.
            get { return CallMethod<bool>("ClientSettings.Selecting.AllowRowSelect", false); }
        }

        /// <summary>
        /// RO - Gets a boolean indicating whether multi row selection is allowed on client.
        /// </summary>
        /// <returns></returns>
        public bool AllowMultiRowSelection
        {
            get { return CallMethod<bool>("get_allowMultiRowSelection()"); }
        }

        /// <summary>
        /// RO - Gets a boolean indicating whether drag to select rows is allowed on client.
        /// This is only applicable with lightweight render mode.
        /// </summary>
        /// <returns></returns>
        public bool EnableDragToSelectRows
        {
            get { return CallMethod<bool>("ClientSettings.Selecting.EnableDragToSelectRows", false); }
        }

        /// <summary>
        /// RO - Gets a boolean indicating whether cell selection is allowed on client.
        /// </summary>
        /// <returns></returns>
        public bool AllowCellSelection
        {
            get { return CallMethod<bool>("get_allowCellSelection()", false); }
        }

        /// <summary>
        /// RO - Gets a boolean indicating whether multi cells selection is allowed on client.
        /// </summary>
        /// <returns></returns>
        public bool AllowMultiCellSelection
        {
            // The method name is spelled Mutli here and must match the client-side name exactly.
            get { return CallMethod<bool>("get_allowMutliCellSelection()", false); }
        }

        /// <summary>
        /// RO - Gets a boolean indicating whether column selection is allowed on client.
        /// This is only applicable with lightweight render mode.
        /// </summary>
        /// <returns></returns>
        public bool AllowColumnSelection
        {
            get { return CallMethod<bool>("get_allowColumnSelection()", false); }
        }

        /// <summary>
        /// RO - Gets a boolean indicating whether multi column selection is allowed on client.
        /// This is only applicable with lightweight render mode.
        /// </summary>
        /// <returns></returns>
        public bool AllowMultiColumnSelection
        {
            get { return CallMethod<bool>("get_allowMultiColumnSelection()", false); }
        }

        /// <summary>
        /// RO - Gets the count of all selected cells.
        /// </summary>
        /// <returns></returns>
        public int SelectedCellsCount
        {
            get { return CallMethod<int>("get_selectedCellsIndexes().length", 0); }
        }

        /// <summary>
        /// RO - A HtmlDiv that represents the grids group panel.
        /// </summary>
        public GridGroupPanel GroupPanel
        {
            get
            {
                // This matches any descendant id containing _GroupPanel, so the result may differ
                // from the GridGroupPanel locator, which also excludes LightweightGroup.
                return Find.ByAttributes<GridGroupPanel>(string.Format("id=~{0}", "_GroupPanel"));
            }
        }

        /// <summary>
        /// RO - A HtmlDiv that represents the grids filter item panel.
        /// </summary>
        public GridFilterItem GridFilterItem
        {
            get
            {
                return Find.ByAttributes<GridFilterItem>(string.Format("class=~{0}", "rgFilter"));
            }
        }

        /// <summary>
        /// RO - A HtmlDiv that represents the grids pager panel.
        /// </summary>
        public GridPager Pager
        {
            get
            {
                return Find.ByAttributes<GridPager>(string.Format("class=~{0}", "rgPager"));
            }
        }

        /// <summary>
        /// RO - A HtmlTable that represents the grids table.
        /// </summary>
        public GridTableView MasterTable
        {
            get
            {
                // Taking element 0 throws when no rgMasterTable is present. With detail tables
                // nested, it relies on the outer table coming first in the search order.
                return Find.AllByAttributes<GridTableView>(string.Format("class=~{0}", "rgMasterTable"))[0];
            }
        }

        #region Client AllowColumnsReorder, ReorderColumnsOnClient, AllowRowResize, AllowColumnResize and more
        /// <summary>
        /// RO -  Gets a value indicating whether column header reordering is allowed on client.
        /// </summary>
        public bool AllowColumnsReorder
        {
            get { return CallMethod<bool>("ClientSettings.AllowColumnsReorder", false); }
        }

        /// <summary>
        /// RO -  Gets a value indicating whether column headers reordering happens completely on client.
        /// </summary>
        public bool ReorderColumnsOnClient
        {
            get { return CallMethod<bool>("ClientSettings.ReorderColumnsOnClient", false); }
        }

        /// <summary>
        /// RO -  Gets a value indicating whether row resizing is allowed on client.
        /// </summary>
        public bool AllowRowResize
        {
            get { return CallMethod<bool>("ClientSettings.Resizing.AllowRowResize", false); }
        }

        /// <summary>
        /// RO -  Gets a value indicating whether column header resizing is allowed on client.
        /// </summary>
        public bool AllowColumnResize
        {
            get { return CallMethod<bool>("ClientSettings.Resizing.AllowColumnResize", false); }
        }

        /// <summary>
        /// RO -  Gets a value indicating whether scrolling the grid when column is resized is happening in a real time as the mouse moves.
        /// </summary>
        public bool EnableRealTimeResize
        {
            get { return CallMethod<bool>("ClientSettings.Resizing.EnableRealTimeResize", false); }
        }

        /// <summary>
        /// RO -  Gets a value indicating whether the width of the entire grid changes when the width of its columns changes.
        /// </summary>
        public bool ResizeGridOnColumnResize
        {
            get { return CallMethod<bool>("ClientSettings.Resizing.ResizeGridOnColumnResize", false); }
        }

        /// <summary>
        /// RO -  Gets a value indicating whether the grid cell contents are clipped when cell width is resized.
        /// </summary>
        public bool ClipCellContentOnResize
        {
            get { return CallMethod<bool>("ClientSettings.Resizing.ClipCellContentOnResize", false); }
        }

        /// <summary>
        /// RO -  Gets a value indicating whether the header context menu is enabled.
        /// </summary>
        public bool EnableHeaderContextMenu
        {
            get { return CallMethod<bool>("MasterTableView._data.enableHeaderContextMenu", false); }
        }

        /// <summary>
        /// RO - Returns true if scrolling is enabled
        /// </summary>
        public bool IsScrollingEnabled
        {
            get{ return this.isScrollingEnabled; }
        }

        /// <summary>
        /// RO - Returns true if Static headers are enabled
        /// </summary>
        public bool StaticHeadersEnabled
        {
            get { return this.areStaticHeadersEnabled; }
        }

        /// <summary>
        /// RO - Gets the render mode of the grid.
        /// </summary>
        public RenderMode RenderMode
        {
            get 
            {
                // For Asp.Net
                try
                {
                    int renderMode = CallMethod<int>("get_renderMode()");
                    RenderMode rm = RenderMode.Classic;

                    // An unknown numeric value falls through to Classic, the same result as the
                    // explicit Classic case.
                    switch (renderMode)
                    {
                        case (int)RenderMode.Classic:
                            {
                                return RenderMode.Classic;
                            }
                        case (int)RenderMode.Lightweight:
                            {
                                return RenderMode.Lightweight;
                            }
                        case (int)RenderMode.Native:
                            {
                                return RenderMode.Native;
                            }
                        case (int)RenderMode.Mobile:
                            {
                                return RenderMode.Mobile;
                            }
                        default:
                            {
                                return rm;
                            }
                    }
                }
                catch (Exception ex)
                {
                    // When we can't get the object.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }

                    throw ex;
                }
            }
        }
        #endregion Client Properties

        #region Assign

        /// <summary>
        /// Assigns an html element to the html control calling this method. 
        /// Due to the flexible Web Control architecture, this method addition allows the ability
        /// to wrap any html element with the control casting. (Example An HtmlImage being wrapped
        /// by an HtmlButton.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {
                    // this.Element is an Html Control
                    // Init Scrolling enabled
                    InitializeScrollingEnabled();

                    // If Scrolling enabled true, Check for Static headers
                    if (IsScrollingEnabled)
                    {
                        InitializeStaticHeadersEnabled();
                    }
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        #endregion Assign

        #region Asserts

        /// <summary>
        /// Provides a list of assert methods to verify different control states.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        /// <summary>
        /// Finds a column by its unique column name
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public GridTableHeader FindColumnByName(string columnName)
        {
            return FindColumn(delegate(GridTableHeader column) { return column.UniqueName == columnName; });
        }

        /// <summary>
        /// Finds the first column that matches the delegate
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public GridTableHeader FindColumn(Predicate<GridTableHeader> predicate)
        {
            IList<GridTableHeader> cols = FindColumns(predicate);
            // An empty match gives null rather than throwing, so callers must check the result.
            if (cols.Count == 0)
            {
                return null;
            }

            return cols[0];
        }

        /// <summary>
        /// Returns all the columns that match the given delegate
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IList<GridTableHeader> FindColumns(Predicate<GridTableHeader> predicate)
        {
            // The results are copied into a new list, so changing the list does not affect the
            // page search.
            return new List<GridTableHeader>(Find.AllByCustom<GridTableHeader>(predicate));
        }

        #region Initializing IsScrollingEnabled boolean.
        /// <summary>
        /// Determines whether the grid is scrolling enabled.
        /// </summary>
        private void InitializeScrollingEnabled()
        {
            HtmlFindExpression isScrollingEnabledFindExpression =
                new HtmlFindExpression(new string[] { "class=~rgDataDiv", "TagName=div" });

            // The presence of an rgDataDiv div is treated as the sign that scrolling is on. This
            // value is computed once during AssignElement and cached.
            isScrollingEnabled = Find.ByExpression<HtmlDiv>(isScrollingEnabledFindExpression) != null;
        }
        #endregion Initializing IsScrollingEnabled boolean.

        #region Initializing areStaticHeadersEnabled boolean.
        /// <summary>
        /// Determines whether the grid is Static headers enabled.
        /// </summary>
        private void InitializeStaticHeadersEnabled()
        {
            HtmlFindExpression areStaticHeadersEnabledFindExpression =
                new HtmlFindExpression(new string[] { "class=~rgHeaderDiv", "TagName=div" });

            // The presence of an rgHeaderDiv div is treated as the sign that static headers are
            // on.
            areStaticHeadersEnabled = Find.ByExpression<HtmlDiv>(areStaticHeadersEnabledFindExpression) != null;
        }
        #endregion Initializing areStaticHeadersEnabled boolean.

        #region Grid Locator
        /// <summary>
        /// Initializes the RadGrid locator.
        /// </summary>
        private void InitializeGridLocator()
        {
            // The class must contain "RadGrid RadGrid_" as one substring, so the order and the
            // single space between the two class names matter.
            gridLocator = new HtmlFindExpression(new string[] { "class=~RadGrid RadGrid_", "tagname=div" });
        }
        #endregion Grid Locator
    }

  
}
