/*
 * Represents one item in a RadGridView group panel. Its cells are queried afresh on each read, and
 * its connecting-line opacity and insertion-point visibility pass straight through automation
 * properties. Closing the item delegates to the first group panel cell found inside it.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadGridView.
    /// </summary>
    public class GridViewGroupPanelItem : FrameworkElement, IGridViewGroupPanelItem
    {
        #region Private Members

        #region Private Fields

        private IList<GridViewGroupPanelCell> cells;

        #endregion // Private Fields

        #endregion // Private Members

        #region Constructor

        public GridViewGroupPanelItem()
        {
        }

        #endregion // Constructor


        #region Public Methods

        /// <summary>
        /// Gets all the cells in this group panel item
        /// </summary>
        public IList<GridViewGroupPanelCell> Cells
        {
            // Each read runs a new search and overwrites the field, so the list reflects the tree
            // at the time of the call and the field holds only the last result.
            get
            {
                this.cells = Find.AllByType<GridViewGroupPanelCell>();
                return this.cells;
            }
        }

        public double ConnectingLineOpacity
        {
            get
            {
                return (double)GetProperty(connectingLineOpacityProperty);
            }
            set
            {
                SetProperty(connectingLineOpacityProperty, value);
            }
        }

        /// <summary>
        /// The visibility of the insertion point
        /// </summary>
        public Visibility InsertionPointVisibility
        {
            get
            {
                return (Visibility)GetProperty(insertionPointVisibilityProperty);
            }
            set
            {
                SetProperty(insertionPointVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Closes this group panel item
        /// </summary>
        public void Close()
        {
            // Only the first GridViewGroupPanelCell found is closed; the item has no close action
            // of its own.
            Find.ByType<GridViewGroupPanelCell>().Close();
        }

        #endregion // Public Methods

        #region Explicit Interface Implementation

        void IGridViewGroupPanelItem.Close()
        {
            Close();
        }

        #endregion // Explicit Interface Implementation

        #region Private Methods

        /// <summary>
        /// Values come back as object and are unboxed to double and Visibility in the getters, so
        /// the control must report exactly those types.
        /// </summary>
        private static AutomationProperty connectingLineOpacityProperty = new AutomationProperty("ConnectingLineOpacity", typeof(double));
        private static AutomationProperty insertionPointVisibilityProperty = new AutomationProperty("InsertionPointVisibility", typeof(Visibility));

        #endregion // Private Methods
    }

}
