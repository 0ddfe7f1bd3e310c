using System;
using System.Globalization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>   
    /// Represents a class which holds the functionality of the HTML control - RadFileExplorer    
    /// </summary>
    public class RadFileExplorer : HtmlContainerControl
    {
        /// <summary>
        /// The locator matches any div whose class contains RadFileExplorer, so nested or
        /// neighbouring explorers on a page all satisfy it.
        /// </summary>
        HtmlFindExpression fileExplorerLocator;

        /// <summary>    
        /// Initializes a new instance of the RadFileExplorer class   
        /// </summary>
        public RadFileExplorer()
        {
            InitializeFileExplorerLocator();
        }

        /// <summary>
        /// Initializes a new instance of the RadFileExplorer class
        /// </summary>
        /// <param name="element">The UI Element to be used for initialization of the HTML control.</param>
        public RadFileExplorer(Element element)
            : base(element)
        {
            InitializeFileExplorerLocator();
        }

        /// <summary>   
        /// Gets the search expression that points to this control   
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return fileExplorerLocator;
            }
        }

        /// <summary>
        /// Gets the client side locator of the control.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // The client object is resolved by the element ID through $find, so calls only
                // work once the element has been assigned and carries that ID.
                return String.Format("$find('{0}')", this.ID);
            }
        }


        /// <summary>
        /// Return the ClientID of the control
        /// </summary>
        public string ClientId
        {
            get
            {
                return this.ID;
            }
        }


        /// <summary>
        /// Return the value/Set a value for the CurrentDirectory
        /// </summary>
        public string CurrentDirectory
        {
            get
            {
                return CallMethod<string>("get_currentDirectory()");
            }
            set
            {
                // The value goes inside single quotes without escaping, so a path containing a
                // quote breaks the script; a null value throws before any call is made.
                string command = String.Format("set_currentDirectory('{0}')", value.ToString());
                CallMethod<string>(command);
            }
        }


        /// <summary>
        /// Return the value/Set a value for the default New Folder text.
        /// </summary>
        public string NewFolderDefault
        {
            get
            {
                return CallMethod<string>("get_newFolderDefaultValue()");
            }
            set
            {
                // The text is quoted the same way as CurrentDirectory, so the same quoting limit
                // applies.
                string command = String.Format("set_newFolderDefaultValue('{0}')", value.ToString());
                CallMethod<string>(command);
            }
        }


        /// <summary>
        /// Return the status/Set the status of the OpenFile option. false means that the OpenFile is disabled.
        /// </summary>
        public bool OpenFileEnabled
        {
            get
            {
                return CallMethod<bool>("get_enableOpenFile()");
            }
            set
            {
                // The boolean is lowered to "true" or "false" because the script expects
                // JavaScript literals, not the .NET "True" and "False".
                string command = String.Format("set_enableOpenFile({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(command);
            }
        }


        /// <summary>
        /// Return the active window of the RadFileExplorer control
        /// </summary>
        public object GetActiveWindow
        {
            get
            {
                return CallMethod<object>("get_windowManager().getActiveWindow()");
            }
        }


        /// <summary>
        /// Return the Id of the active window of the RadFileExplorer control
        /// </summary>
        public string GetActiveWindowID
        {
            get
            {
                return CallMethod<string>("get_windowManager().getActiveWindow().get_id()");
            }
        }


        /// <summary>
        /// Close the active window of the RadFileExplorer control
        /// </summary>
        public void CloseActiveWindow()
        {
            CallMethod("get_windowManager().getActiveWindow().close()");
        }


        /// <summary>
        /// Return the status of the active window of the RadFileExplorer control. True means that a window is currently visible. 
        /// </summary>
        public bool IsActiveWindowVisible
        {
            get
            {
                return CallMethod<bool>("get_windowManager().getActiveWindow().isVisible()");
            }
        }


        /// <summary>
        /// Loads a folder from the server
        /// </summary>
        /// <param name="value">Path to the folder</param>
        public void LoadFolder(string value)
        {
            // The second argument is always false here, and the path is quoted without escaping.
            string command = string.Format("loadFolder('{0}', false)", value);
            CallMethod<string>(command);
        }


        /// <summary>
        /// Return the value/Set a value for the Allow Paging property
        /// </summary>
        public bool PagingIsAllowed
        {
            get
            {
                return CallMethod<bool>("get_allowPaging()");
            }
            set
            {
                string command = String.Format("set_allowPaging({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(command);
            }
        }


        /// <summary>
        /// Return the visibility status/Set the visibility status of the Ajax loading panel
        /// </summary>
        public bool AjaxLoadingPanelIsVisible
        {
            get
            {
                return CallMethod<bool>("get_ajaxLoadingPanel().get_visible()");
            }
            set
            {
                string command = String.Format("get_ajaxLoadingPanel().set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(command);
            }
        }


        /// <summary>
        /// Return the visibility status/Set the visibility of the control
        /// </summary>
        public bool Visibility
        {
            get
            {
                return CallMethod<bool>("get_visible()");
            }
            set
            {
                string command = String.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(command);
            }
        }


        /// <summary>
        /// Return the current permissions
        /// </summary>
        public int CurrentPermissions
        {
            get
            {
                return CallMethod<int>("get_currentPermissions()");
            }
        }


        /// <summary>
        /// Check if the selected item is a folder
        /// </summary>
        public bool ItemIsDirectory
        {
            get
            {
                return CallMethod<bool>("get_selectedItem().isDirectory()");
            }
        }


        /// <summary>
        /// Return the name of the selected item
        /// </summary>
        public string SelectedGridItemName
        {
            get
            {
                return CallMethod<string>("get_selectedItem().get_name()");
            }
        }


        /// <summary>
        /// Return the size of the selected file
        /// </summary>
        public ulong SelectedGridItemSize
        {
            get
            {
                // The script value is read as ulong, so a missing or negative size cannot be
                // converted.
                return CallMethod<ulong>("get_selectedItem().get_size()");
            }
        }


        /// <summary>
        /// Delete the selected Item.
        /// </summary>
        /// <param name="value">Recursively. True will delete all files from the folder</param>
        public void DeleteSelectedGridItem(Boolean value)
        {
            // Passing true deletes recursively, so a selected folder is removed together with its
            // contents.
            string command = String.Format("deleteSelectedItems({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
            CallMethod<string>(command);
        }


        /// <summary>
        /// Return the extension of the selected file
        /// </summary>
        public string SelectedItemExtension
        {
            get
            {
                return CallMethod<string>("get_selectedItem().get_extension()");
            }
        }


        /// <summary>
        /// Navigate to the RadGrid.
        /// </summary>
        public RadGrid Grid
        {
            get
            {
                // The grid, tree and toolbar are found by the explorer ID plus a fixed suffix, so
                // these properties depend on that naming.
                return Find.ById<RadGrid>(this.ID + "_grid");
            }
        }


        /// <summary>
        /// Select a gridItem from the grid, by its number (starting with 1)
        /// </summary>
        public void SelectGridItemByNumber(int itemNumber)
        {
            // Item numbers are one based; a number of 0 or one past the count is out of range on
            // the DataItems list.
            Grid.MasterTable.DataItems[itemNumber - 1].MouseClick(MouseClickType.LeftClick);
        }


        /// <summary>
        /// Right Click a gridItem from the grid, by its number (starting with 1)
        /// </summary>
        public void RightClickGridItemByNumber(int itemNumber)
        {
            Grid.MasterTable.DataItems[itemNumber - 1].MouseClick(MouseClickType.RightClick);
        }


        /// <summary>
        /// Select a ListViewItem by number
        /// </summary>
        public void SelectListViewItemByNumber(int itemNumber)
        {
            // The path assumes a thumbnail container whose first child div holds the thumbnail
            // list, and each list item's first child is the anchor to click.
            this.Find.ById<HtmlDiv>(this.ID + "_FileListThumbnailsContainer").ChildNodes[0].As<HtmlDiv>().Find.ByExpression<HtmlUnorderedList>("id=?_rfeThumbnailView").
                AllItems[itemNumber - 1].ChildNodes[0].As<HtmlAnchor>().MouseClick(MouseClickType.LeftClick);
        }


        /// <summary>
        /// Right Click a ListViewItem by number
        /// </summary>
        public void RightClickListViewItemByNumber(int itemNumber)
        {
            this.Find.ById<HtmlDiv>(this.ID + "_FileListThumbnailsContainer").ChildNodes[0].As<HtmlDiv>().Find.ByExpression<HtmlUnorderedList>("id=?_rfeThumbnailView").
                AllItems[itemNumber - 1].ChildNodes[0].As<HtmlAnchor>().MouseClick(MouseClickType.RightClick);
        }


        /// <summary>
        /// Select a Grid Menu Item, by  number.
        /// </summary>
        public void SelectGridMenuItemByNumber(int itemNumber)
        {
            // The number is made zero based to index the client array, so 1 clicks the first menu
            // item.
            itemNumber = itemNumber - 1;
            string command = "_gridContextMenu.get_items()._array[" + itemNumber.ToString() + "].click()";
            CallMethod<object>(command);
        }


        /// <summary>
        /// Select a ListView Menu Item, by  number.
        /// </summary>
        public void SelectListViewMenuItemByNumber(int itemNumber)
        {
            itemNumber = itemNumber - 1;
            // This reads the grid context menu too, so list and grid menu items are chosen from
            // the same collection.
            string command = "_gridContextMenu.get_items()._array[" + itemNumber.ToString() + "].click()";
            CallMethod<object>(command);
        }


        /// <summary>
        /// Return the state if the explorer is in Grid View, List View or Tree View
        /// </summary>
        public FileExplorerExplorerMode ExplorerMode
        {
            get
            {
                // The raw client integer is cast to the enum without a range check, so an unknown
                // value gives an undefined enum member.
                return (FileExplorerExplorerMode)CallMethod<int>("_explorerMode");
            }
        }


        /// <summary>
        /// Navigate to the RadTreeView.
        /// </summary>
        public RadTreeView TreeView
        {
            get
            {
                return Find.ById<RadTreeView>(this.ID + "_tree");
            }
        }


        /// <summary>
        /// Select a NodeView by Text.
        /// </summary>
        public void SelectTreeNodeByName(string treeNodeName)
        {
            // The click goes to the node's rtTemplate div rather than the node itself; if
            // FindNodeByText finds nothing, the call chain fails.
            TreeView.FindNodeByText(treeNodeName).Find.ByAttributes<HtmlDiv>("class=rtTemplate").MouseClick(MouseClickType.LeftClick);
        }


        /// <summary>
        /// Right Click a NodeView by Text.
        /// </summary>
        public void RightClickTreeNodeByName(string treeNodeName)
        {
            TreeView.FindNodeByText(treeNodeName).Find.ByAttributes<HtmlDiv>("class=rtTemplate").MouseClick(MouseClickType.RightClick);
        }


        /// <summary>
        /// Select a TreeView menu Item by Number
        /// </summary>
        public void SelectTreeViewMenuItemByNumber(int itemNumber)
        {
            itemNumber = itemNumber - 1;
            // The number is made zero based, and the call runs on the tree's client object rather
            // than on the explorer.
            string command = "_contextMenuNode._contextMenu._attributes._owner._children._array[" + itemNumber.ToString() + "].click()";
            TreeView.CallMethod<object>(command);
        }


        /// <summary>
        /// Navigate to the RadToolBar.
        /// </summary>
        public RadToolBar ToolBar
        {
            get
            {
                return Find.ById<RadToolBar>(this.ID + "_toolbar");
            }
        }


        /// <summary>
        /// Click on a ToolBar Button
        /// </summary>
        public void ClickToolbarButton(string commandName)
        {
            ToolBar.FindItemByValue(commandName).MouseClick(MouseClickType.LeftClick);
        }


        /// <summary>
        /// Return a RadControlAssert object that can be used to assert conditions on this control.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Validation runs right after the element is assigned, so binding to an element that
            // is not a file explorer is caught at once.
            this.ValidateControl();
            
        }


        /// <summary>
        /// Initializes the FileExplorer's locator.
        /// </summary>
        void InitializeFileExplorerLocator()
        {
            // The match is a partial class match on a div, so any extra classes on the element are
            // allowed.
            fileExplorerLocator = new HtmlFindExpression("class=~RadFileExplorer", "TagName=div");
        }
    }
}
