/*
 * Wraps the explorer area of a file dialog for UI automation. Each pane and button is a property
 * that searches the visual tree for a fixed element name every time it is read, and
 * IExplorerControl declares those lookups. Lookups are chained: a child accessor first reads its
 * parent pane's property and then searches inside that element. Nothing is cached, and some main
 * pane accessors call Refresh before they search. The remaining classes are typed wrappers over
 * the Telerik control wrappers, which add scroll bar and tree node lookups, along with a class of
 * element name constants.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs
{
    using Telerik.WebAii.Controls.Xaml.Wpf;

    /// <summary>
    /// Contract for the explorer wrapper; every member is a read-only lookup of a named part,
    /// grouped here by the pane that contains it.
    /// </summary>
    public interface IExplorerControl : IControl, ArtOfTest.Common.ITargetElement
    {
        Grid ConfigurationPane{get;}
        RadButton NewFolderButton{get;}
        RadComboBox LayoutConfigurator{get;}

        FrameworkElement HistoryNavigationPaneControl{get;}
        RadPathButton HistoryNavigationBackButton{get;}
        RadPathButton HistoryNavigationForwardButton{get;}
        RadPathButton HistoryNavigationUpButton{get;}
        RadDropDownButton HistoryNavigationDropDownButton{get;}

        FrameworkElement SearchPane{get;}
        RadWatermarkTextBox SearchBox{get;}

        Grid TreeNavigationPane{get;}
        FileBrowserTreeView MainNavigationPane{get;}
        FileBrowserTabControl MainPane{get;}
        FileBrowserGridView GridViewDetails{get;}
        FileBrowserListBox ListBoxSmall { get; }
        FileBrowserListBox ListboxList { get; }
        FileBrowserListBox ListboxMedium { get; }
        FileBrowserListBox ListboxLarge { get; }
        FileBrowserListBox ListboxExtraLarge { get; }
        FileBrowserListBox ListboxTiles { get; }

        FileDialogsBreadcrumb PathNavigationPane{get;}
        RadSplitButton HistorySplitButton{get;}
        TextBox PathTextBox{get;}
    }

    /// <summary>
    /// Getters return the result of a new search on each read rather than a stored element, so read
    /// a property again after the dialog changes instead of holding the old result.
    /// </summary>
    public class ExplorerControl : Control, IExplorerControl
    {
        public ExplorerControl()
        {
            
        }

        public FrameworkElement HistoryNavigationPaneControl
        {
            // FirstOrDefault yields null when no element named PART_HistoryNavigationPane exists,
            // and the four history button accessors below dereference this result directly, so
            // they throw a null reference in that case.
            get { return Find.AllByName<FrameworkElement>("PART_HistoryNavigationPane").FirstOrDefault(); }
        }

        public RadPathButton HistoryNavigationBackButton
        {
            // The search runs only below the history pane, so an element with the same name
            // elsewhere in the explorer is not matched.
            get { return HistoryNavigationPaneControl.Find.AllByName<RadPathButton>("HistoryNavigationBackButton").FirstOrDefault(); }
        }

        public RadPathButton HistoryNavigationForwardButton
        {
            get { return HistoryNavigationPaneControl.Find.AllByName<RadPathButton>("HistoryNavigationForwardButton").FirstOrDefault(); }
        }

        public RadPathButton HistoryNavigationUpButton
        {
            get { return HistoryNavigationPaneControl.Find.AllByName<RadPathButton>("HistoryNavigationUpButton").FirstOrDefault(); }
        }

        public RadDropDownButton HistoryNavigationDropDownButton
        {
            get { return HistoryNavigationPaneControl.Find.AllByName<RadDropDownButton>("PART_HistoryNavigationDropDownButton").FirstOrDefault(); }
        }

        public FileDialogsBreadcrumb PathNavigationPane
        {
            // Unlike the other pane accessors, this one uses Find.ByName instead of AllByName with
            // FirstOrDefault, so a missing breadcrumb is handled by that library call rather than
            // by returning null here.
            get { return Find.ByName<FileDialogsBreadcrumb>("PART_PathNavigationPane"); }
        }

        public RadSplitButton HistorySplitButton
        {
            // This getter and PathTextBox search inside the breadcrumb returned by
            // PathNavigationPane, and they run that lookup again on every read.
            get { return PathNavigationPane.Find.AllByName<RadSplitButton>("historySplitButton").FirstOrDefault(); }
        }

        public TextBox PathTextBox
        {
            get { return PathNavigationPane.Find.AllByName<TextBox>("pathTextBox").FirstOrDefault(); }
        }

        public FrameworkElement SearchPane
        {
            get { return Find.AllByName<FrameworkElement>("PART_SearchPane").FirstOrDefault(); }
        }

        public RadWatermarkTextBox SearchBox
        {
            // Reads SearchPane first, and ClearSearchButton then searches inside this box, so
            // reading the clear button runs three nested lookups: the pane, the box and the
            // button.
            get { return SearchPane.Find.AllByName<RadWatermarkTextBox>("PART_FileDialogSearchBox").FirstOrDefault(); }
        }

        /// <summary>
        /// Not declared on IExplorerControl, so callers that hold only the interface type cannot
        /// reach it.
        /// </summary>
        public RadButton ClearSearchButton
        {
            get { return SearchBox.Find.AllByName<RadButton>("PART_FileDialogClearSearchButton").FirstOrDefault(); }
        }

        public Grid ConfigurationPane
        {
            get { return Find.AllByName<Grid>("ConfigurationPane").FirstOrDefault(); }
        }

        public RadButton NewFolderButton
        {
            // NewFolderButton and LayoutConfigurator both dereference ConfigurationPane, so both
            // fail if that grid is not found.
            get { return ConfigurationPane.Find.AllByName<RadButton>("NewFolderButton").FirstOrDefault(); }
        }

        public RadComboBox LayoutConfigurator
        {
            get { return ConfigurationPane.Find.AllByName<RadComboBox>("PART_LayoutConfigurator").FirstOrDefault(); }
        }

        public Grid TreeNavigationPane
        {
            get { return Find.AllByName<Grid>("PART_TreeNavigationPane").FirstOrDefault(); }
        }

        public FileBrowserTreeView MainNavigationPane
        {
            // The navigation tree is searched inside PART_TreeNavigationPane, while MainPane below
            // is searched from the explorer itself.
            get { return TreeNavigationPane.Find.AllByName<FileBrowserTreeView>("PART_MainNavigationPane").FirstOrDefault(); }
        }

        public FileBrowserTabControl MainPane
        {
            get { return Find.AllByName<FileBrowserTabControl>("PART_MainPane").FirstOrDefault(); }
        }

        public ContentPresenter ContentPresenter
        {
            get
            {
                // Refresh on the tab control comes before the search, so the lookup runs against
                // its subtree as it is now.
                MainPane.Refresh();
                return MainPane.Find.AllByName<ContentPresenter>("ContentElement").FirstOrDefault();
            }
        }

        public FileBrowserGridView GridViewDetails
	    {
            get
            {
                // Each mention of ContentPresenter runs its getter again, so this line and the
                // next each refresh MainPane and find the presenter anew; the grid is searched in
                // the second result.
                ContentPresenter.Refresh();
                return ContentPresenter.Find.AllByName<FileBrowserGridView>("GridView_Details").FirstOrDefault();
            }
	    }

        public FileBrowserListBox ListBoxSmall
        {
            // These list box accessors search the whole MainPane subtree without calling Refresh
            // first, unlike GridViewDetails and ListboxExtraLarge.
            get { return MainPane.Find.AllByName<FileBrowserListBox>("Listbox_Small").FirstOrDefault(); }
	    }
        
        public FileBrowserListBox ListboxLarge
	    {
            get { return MainPane.Find.AllByName<FileBrowserListBox>("Listbox_Large").FirstOrDefault(); }
	    }
        
        public FileBrowserListBox ListboxMedium
	    {
            get { return MainPane.Find.AllByName<FileBrowserListBox>("Listbox_Medium").FirstOrDefault(); }
	    }
        
        public FileBrowserListBox ListboxExtraLarge
        {
            get { 
                // Refreshes the content presenter, whose getter also refreshes MainPane, and then
                // searches MainPane rather than the presenter for the extra-large list box.
                ContentPresenter.Refresh();
                return MainPane.Find.AllByName<FileBrowserListBox>("Listbox_ExtraLarge").FirstOrDefault(); }
	    }
        
        public FileBrowserListBox ListboxList
	    {
            get { return MainPane.Find.AllByName<FileBrowserListBox>("Listbox_List").FirstOrDefault(); }
	    }
        
        public FileBrowserListBox ListboxTiles
	    {
            get { return MainPane.Find.AllByName<FileBrowserListBox>("Listbox_Tiles").FirstOrDefault(); }
	    }
    }

    /// <summary>
    /// Element names for the file dialog parts; indentation groups each part under the pane listed
    /// above it. The wrappers in these files search with string literals equal to these values, so
    /// renaming a part means changing both places.
    /// </summary>
    public class RadFileDialogsElementNames
    {
        // Dialog zone elements
        public const string CloseButtonName = "PART_CloseButton";
        public const string ExplorerName = "PART_Explorer";

        // Explorer zone elements
        public const string HistoryNavigationPaneName = "PART_HistoryNavigationPane";
            public const string HistoryNavigationBackButtonName = "HistoryNavigationBackButton";
            public const string HistoryNavigationForwardButtonName = "HistoryNavigationForwardButton";
            public const string HistoryNavigationDropDownButtonName = "PART_HistoryNavigationDropDownButton";
            public const string HistoryNavigationUpButtonName = "HistoryNavigationUpButton";

        public const string PathNavigationPaneName = "PART_PathNavigationPane";
            public const string HistorySplitButtonName = "historySplitButton";
            public const string PAthTextBoxName = "pathTextBox";

        public const string SearchPaneName = "PART_SearchPane";
            public const string SearchBoxName = "PART_FileDialogSearchBox";
            public const string ClearSearchButtonName = "PART_FileDialogClearSearchButton";

        public const string ConfigurationPaneName = "ConfigurationPane";
            public const string NewFolderButtonName = "NewFolderButton";
            public const string LayoutConfiguratorName = "PART_LayoutConfigurator";

        public const string TreeNavigationPaneName = "PART_TreeNavigationPane";
            public const string MainNavigationPaneName = "PART_MainNavigationPane";
            public const string MainPaneName = "PART_MainPane";
                public const string GridViewDetails = "GridView_Details";
                public const string ListboxSmallName = "Listbox_Small";
                public const string ListboxLargeName = "Listbox_Large";
                public const string ListboxMediumName = "Listbox_Medium";
                public const string ListboxExtraLargeName = "Listbox_ExtraLarge";
                public const string ListboxListName = "Listbox_List";
                public const string ListboxTilesName = "Listbox_Tiles";

        //Operations Zone elements
        public const string OperationsPaneName = "PART_OperationsPane";
        /// <summary>
        /// These operations zone names match the literals that the dialog wrappers search for
        /// inside PART_OperationsPane.
        /// </summary>
        public const string CancelButtonName = "CancelButton";
        public const string OpenButtonName = "OpenButton";
        public const string SaveButtonName = "SaveButton";
        public const string SelectedFilesAutoCompleteBoxName = "PART_SelectedFilesAutoCompleteBox";
        public const string FilterComboBoxName = "PART_FilterComboBox";
        public const string ReadOnlyCheckBoxName = "ReadOnlyCheckBox";
    }

    /// <summary>
    /// Typed wrapper so that GridViewDetails can request this type; it adds no members to
    /// RadGridView.
    /// </summary>
    public class FileBrowserGridView : RadGridView
    {
        public FileBrowserGridView()
        {
            
        }
    }


    public class FileBrowserListBox : RadListBox
    {
        public FileBrowserListBox()
        {
        }

        public ScrollBar VerticalScrollBar
        {
            // Finds the named part anywhere below this element and converts it with CastAs;
            // FileBrowserTreeView uses the same two part names.
            get { return this.Find.ByName("PART_VerticalScrollBar").CastAs<ScrollBar>(); }
        }

        public ScrollBar HorizontalScrollBar
        {
            get { return this.Find.ByName("PART_HorizontalScrollBar").CastAs<ScrollBar>(); }
        }
    }

    public class FileBrowserTabControl : RadTabControl
    {
        public FileBrowserTabControl()
        {
        }
    }
    
    public class FileBrowserTreeView : RadTreeView
    {
        public FileBrowserTreeView()
        {

        }

        public ScrollBar VerticalScrollBar
        {
            get { return this.Find.ByName("PART_VerticalScrollBar").CastAs<ScrollBar>(); }
        }

        public ScrollBar HorizontalScrollBar
        {
            get { return this.Find.ByName("PART_HorizontalScrollBar").CastAs<ScrollBar>(); }
        }
        /// <summary>
        /// Holds the list built by the most recent read of AllNodeElements; each read replaces it
        /// with a new list.
        /// </summary>
        private IList<FileBrowserTreeViewItem> allNodesElements;

        public IList<FileBrowserTreeViewItem> AllNodeElements
        {
            get
            {
                allNodesElements = new List<FileBrowserTreeViewItem>();
                // Matches by type name string rather than by element name, so each element
                // reported with that type is collected in the order the search returns it; no
                // matches gives an empty list, not null.
                var items = this.Find.AllByType("FileBrowserTreeViewItem");
                foreach (var item in items)
                {
                    // Each match is converted with CastAs so callers receive the typed tree item
                    // wrapper.
                    var node = item.CastAs<FileBrowserTreeViewItem>();
                    allNodesElements.Add(node);
                }
                return allNodesElements;
            }
        }
    }

    public class FileBrowserTreeViewItem : RadTreeViewItem
    {
        public FileBrowserTreeViewItem()
        {
        }
    }

    public class FileDialogsBreadcrumb : RadBreadcrumb
    {
        public FileDialogsBreadcrumb()
        {
        }
    }
}
