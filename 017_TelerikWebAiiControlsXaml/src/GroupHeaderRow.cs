/*
 * Drives a group header row in a grid or tree list. Expand and Collapse read IsExpanded and click
 * the header's toggle button only when the row is in the opposite state; otherwise they throw
 * InvalidOperationException. Expansion state and level are read and written through automation
 * properties, and the interface members forward to the public ones.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// GroupHeaderRow in RadGridView and RadTreeListView.
    /// </summary>
    public class GroupHeaderRow : Control, IGroupHeaderRow
    {
        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));
        private static AutomationProperty levelProperty = new AutomationProperty("Level", typeof(int));

        public void Expand()
        {
            // The state is checked first because clicking an already expanded row would collapse
            // it; calling Expand twice throws on the second call.
            if (!IsExpanded)
                Toggle();
            else
                throw new InvalidOperationException("RadGroupRow is not collapsed so cannot be expanded!");
        }

        public void Collapse()
        {
            if (IsExpanded)
                Toggle();
            else
                throw new InvalidOperationException("RadGroupRow is not expanded so cannot be collapsed!");
        }

        public void Toggle()
        {
            // The button is found in two steps: the grid named PART_GroupExpanderGrid, then the
            // ToggleButton named HeaderButton inside it.
            this.ToggleButton.User.Click(MouseClickType.LeftClick);
        }

        public bool IsExpanded
        {
            get { return (bool)this.GetProperty(isExpandedProperty); }
            // Setting writes the property directly on the control, without a click, unlike Expand,
            // Collapse and Toggle.
            set { this.SetProperty(isExpandedProperty, value); }
        }

        public int Level
        {
            get { return (int)this.GetProperty(levelProperty); }
            set { this.SetProperty(levelProperty, value); }
        }

        public string Header
        {
            // Returns the text of the first TextBlock found in the row.
            get { return Find.ByType<TextBlock>().Text; }
        }

        private ToggleButton ToggleButton
        {
            get { return this.Grid.Find.ByName<ToggleButton>("HeaderButton"); }
        }
        
        private Grid Grid
        {
            get { return this.Find.ByName<Grid>("PART_GroupExpanderGrid"); }
        }

        #region Explicit implementation

        void IGroupHeaderRow.Expand()
        {
            this.Expand();
        }

        void IGroupHeaderRow.Collapse()
        {
            this.Collapse();
        }

        void IGroupHeaderRow.Toggle()
        {
            this.Toggle();
        }

        bool IGroupHeaderRow.IsExpanded
        {
            get
            {
                return this.IsExpanded;
            }
            set
            {
                this.IsExpanded = value;
            }
        }

        int IGroupHeaderRow.Level
        {
            get
            {
                return this.Level;
            }
            set
            {
                this.Level = value;
            }
        }

        #endregion
    }
}
