/*
 * Extends the grid row wrapper for tree list rows. It adds expandability and nesting level, read
 * from automation properties, and an expand button found by name. It also overrides CellPanel, and
 * the interface members forward to the public ones.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class TreeListViewRow : GridViewRow, ITreeListViewRow
    {
        private static AutomationProperty isExpandableProperty = new AutomationProperty("IsExpandable", typeof(bool));
        private static AutomationProperty levelProperty = new AutomationProperty("Level", typeof(int));

        /// <summary>
        /// Gets whether this row is expandable
        /// </summary>
        public bool IsExpandable
        {
            get { return (bool)this.GetProperty(isExpandableProperty); }
        }

        /// <summary>
        /// Gets the level of this row
        /// </summary>
        public int Level
        {
            get { return (int)this.GetProperty(levelProperty); }
        }

        /// <summary>
        /// Gets the expand button if the row is expandable
        /// </summary>
        public ToggleButton ExpandButton
        {
            get
            {
                return this.Find.ByName<ToggleButton>("PART_ExpandButton");
            }
        }

        protected override FrameworkElement CellPanel
        {
            get
            {
                // Looks inside DataCellsPanel for the element of type TreeListCellsPanel.
                return this.DataCellsPanel.Find.ByType("TreeListCellsPanel");
            }
        }

        /// <summary>
        /// Expands or collapses the row
        /// </summary>
        public void ExpandCollapse()
        {
            // When the row has no expand button, nothing is clicked. ExpandButton is read twice
            // here, so the search by name runs twice.
            if (this.ExpandButton != null)
                this.ExpandButton.User.Click();
        }

        void ITreeListViewRow.ExpandCollapse()
        {
            this.ExpandCollapse();
        }

        bool ITreeListViewRow.IsExpandable
        {
            get { return this.IsExpandable; }
        }

        int ITreeListViewRow.Level
        {
            get { return this.Level; }
        }

        IToggleButton ITreeListViewRow.ExpandButton
        {
            get { return this.ExpandButton; }
        }
    }
}
