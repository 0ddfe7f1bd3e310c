/*
 * Wraps a tree list view row for test automation and extends the tree view item with cell and
 * child row access. HeaderCells gathers the children of a "CellPanel" whose tag is the mapped
 * "radcell" tag. TreeListItems gathers child rows of this item's type from inside the items host.
 * Both lists are cached in fields and cleared together by AssignReference. Toggle clicks the
 * expander and then refreshes, and Select clicks the first TextBlock found under the row.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ComboBox = ArtOfTest.WebAii.Silverlight.UI.ComboBox;
using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadTreeListViewItem : RadTreeViewItem
    {
        /// <summary>
        /// Cache behind TreeListItems; null until built or after AssignReference.
        /// </summary>
        private IList<RadTreeListViewItem> listItems;
        /// <summary>
        /// Cache behind HeaderCells, kept separately from listItems but reset at the same time.
        /// </summary>
        private IList<RadCell> cells; 

        public RadTreeListViewItem()
        {
        }

        public IList<RadCell> HeaderCells
        {
            get
            {
                if (cells == null)
                {
                    cells = new List<RadCell>();
                    FrameworkElement panel = CellPanel;
                    if (panel != null)
                    {
                        foreach (FrameworkElement element in panel.Children)
                        {
                            // Cells are matched by the mapped cell tag, not by this row's own tag.
                            if (CellXamlTag.Equals(element.XamlTag))
                            {
                                cells.Add(element.CastAs<RadCell>());
                            }
                        }
                    }
                }
                return cells;
            }
        }

        public IList<RadTreeListViewItem> TreeListItems
        {
            get
            {
                if (listItems == null)
                {
                    listItems = new List<RadTreeListViewItem>();
                    ItemsPresenter items = ItemsHost;
                    // Children are read only when the items host is visible and has at least one
                    // child, so a collapsed row yields an empty list, and that empty list stays
                    // cached.
                    if (items.ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible && items.Children.Count > 0)
                    {
                        // Rows sit one level down, inside the first child of the items host, so
                        // only that child's children are scanned.
                        foreach (FrameworkElement element in items.Children[0].Children)
                        {
                            // Keeps only elements tagged like this row, for example nested rows,
                            // and skips anything else in that panel.
                            if (XamlTag.Equals(element.XamlTag))
                            {
                                listItems.Add(element.CastAs<RadTreeListViewItem>());
                            }
                        }
                    }
                }
                return listItems;
            }
        }

        private static AutomationProperty isAlternateProperty = new AutomationProperty("IsAlternate", typeof(bool));
        public bool IsAlternate
        {
            get { return (bool)GetProperty(isAlternateProperty); }
            set { SetProperty(isAlternateProperty, value); }
        }


        private string CellXamlTag
        {
            // The tag string is resolved through Mappings on each read instead of being hardcoded.
            get { return Mappings.Get("radcell"); }
        }

        private FrameworkElement CellPanel
        {
            get { return Find.ByType("CellPanel"); }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            cells = null;
            // Both caches are dropped so the next read rebuilds them against the new element.
            listItems = null;
        }

        /// <summary>
        /// Toggles this treeview item. If it has children, its expanded state changes.
        /// </summary>
        public override void Toggle()
        {
            ItemExpander.User.Click();
            // Refresh follows the click so later reads work from the element after expanding or
            // collapsing.
            Refresh();
        }

        /// <summary>
        /// Selects this item.
        /// </summary>
        public override void Select()
        {
            // Clicks the first TextBlock found under the row rather than the row itself.
            Find.ByType<TextBlock>().User.Click();
        }
    }
}
