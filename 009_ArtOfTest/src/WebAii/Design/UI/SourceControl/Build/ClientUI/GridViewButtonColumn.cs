/*
 * A grid column whose cells hold a RadButton showing the column's Content. Button clicks are
 * forwarded through the column's ButtonClicked event with the button as sender, so handlers can
 * reach the row through its parent cell.
 */
using Telerik.Windows.Controls.GridView;
using System.Windows;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.SourceControl.Build.ClientUI
{
    public class GridViewButtonColumn : GridViewBoundColumnBase
    {
        #region Public properties
        public object Content { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Always false; the column offers no editing.
        /// </summary>
        public bool CanEdit()
        {
            return false;
        }
        #endregion

        #region Public overrides
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if(cell == null)
                return base.CreateCellElement(cell, dataItem);
            // A button already in the cell is reused rather than recreated.
            RadButton retVal = cell.Content as RadButton;

            if (retVal == null)
            {
                retVal = new RadButton();
                object p = cell.GetType().GetProperty("ParentDataControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cell, null);
                
                // Only a new button gets the handler, so a reused one raises ButtonClicked once.
                // Passing true delivers clicks even when another handler has already marked them
                // handled.
                retVal.AddHandler(RadButton.ClickEvent, this.ButtonClicked, true);
            }

            // Set on each call so that reused buttons pick up the column's current Content.
            retVal.SetValue(RadButton.ContentProperty, this.Content);
            return retVal;
        }
        #endregion

        #region Public events
        public event RoutedEventHandler ButtonClicked;
        #endregion
    }
}
