/*
 * Wraps a single cell element of a tree list view for test automation. Its edit flags are read and
 * written through named automation properties, and its edit popup is found by name on each access.
 * Cells gathers the children of a descendant "CellPanel" that carry the same tag as this cell.
 * That list is built on first read, cached in a field, and dropped by AssignReference so the next
 * read rebuilds it.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ComboBox = ArtOfTest.WebAii.Silverlight.UI.ComboBox;
using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadCell : ItemsControl
    {
        /// <summary>
        /// Cache behind Cells: null means the list has not been built yet or was discarded by
        /// AssignReference.
        /// </summary>
        private IList<RadCell> cells; 

        public RadCell()
        {
        }

        /// <summary>
        /// Gets the sibling index of the cell.
        /// </summary>
        public int Index
        {
            get
            {
                return AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Returns the cell edit popup.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Popup EditPopup
        {
            // No caching here: every read searches the subtree again for a Popup with the shared
            // edit popup name.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Popup>(TreeListViewElementNames.CellEditPopupName); }
        }

        /// <summary>
        /// Gets the cells belonging to the row.
        /// </summary>
        public IList<RadCell> Cells
        {
            get
            {
                // The list is built once and then returned as is, so later changes in the visual
                // tree are not seen until AssignReference clears it.
                if (cells == null)
                {
                    cells = new List<RadCell>();
                    FrameworkElement panel = CellPanel;
                    // With no CellPanel the empty list is still cached, so later reads return it
                    // without searching again.
                    if (panel != null)
                    {
                        foreach (FrameworkElement element in panel.Children)
                        {
                            // Only children whose tag equals this cell's own tag are kept, and any
                            // other child of the panel is skipped.
                            if (XamlTag.Equals(element.XamlTag))
                            {
                                cells.Add(element.CastAs<RadCell>());
                            }
                        }
                    }
                }
                return cells;
            }
        }


        /// <summary>
        /// Static and shared by all instances; the string is the property name handed to
        /// GetProperty and SetProperty.
        /// </summary>
        private static AutomationProperty isEditableProperty = new AutomationProperty("IsEditable", typeof(bool));
        private static AutomationProperty isInEditModeProperty = new AutomationProperty("IsInEditMode", typeof(bool));

        /// <summary>
        /// Gets a value indicating whether the cell is in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get { return (bool)GetProperty(isInEditModeProperty); }
            set { SetProperty(isInEditModeProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the cell is editable.
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetProperty(isEditableProperty); }
            set { SetProperty(isEditableProperty, value); }
        }

        private FrameworkElement CellPanel
        {
            get { return Find.ByType("CellPanel"); }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Cleared after the base call so that the next Cells read rebuilds from the newly
            // assigned element.
            cells = null;
        }
    }
}
