using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadTreeListView : GridViewDataControl,  IRadTreeListView
    {
        private List<TreeListViewRow> rows;

        /// <summary>
        /// Hides the base Rows so callers typed as the tree list get tree-list rows; code typed as
        /// GridViewDataControl still gets the base list.
        /// </summary>
        public new virtual IList<TreeListViewRow> Rows
        {
            get
            {
                // A new list per read, as in the base class; Refresh follows so the panel walk
                // sees the current tree.
                this.rows = new List<TreeListViewRow>();

                this.Refresh();
                foreach (var child in this.VirtualizingPanel.Children)
                {
                    // Only treelistviewrow children count, so tree rows are indexed among
                    // themselves, in realized visual order, including child rows of expanded
                    // parents.
                    if (child.XamlTag == "treelistviewrow")
                    {
                        if (child.CastAs<TreeListViewRow>().IsVisible)
                        {
                            this.rows.Add(child.CastAs<TreeListViewRow>());
                        }
                    }
                }

                return this.rows;
            }
        }

        IList<ITreeListViewRow> IRadTreeListView.Rows
        {
            get { return this.Rows.Select(r => (ITreeListViewRow)r).ToList(); }
        }

        /// <summary>
        /// The columns of a tree list view built on tree view items (RadColumn headers), as the design-time
        /// translators count them.
        /// </summary>
        public IList<RadColumn> Columns
        {
            get { return this.Find.AllByType<RadColumn>(); }
        }

        /// <summary>
        /// The root items of a tree list view built on tree view items: the RadTreeListViewItems that no other
        /// item holds (each item's children are its own TreeListItems).
        /// </summary>
        public IList<RadTreeListViewItem> TreeListItems
        {
            get { return this.Find.AllByType<RadTreeListViewItem>().Where(item => item.Parent<RadTreeListViewItem>() == null).ToList(); }
        }
    }
}
