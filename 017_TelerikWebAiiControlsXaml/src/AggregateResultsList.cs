using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using System.Linq;
using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;

namespace Telerik.WebAii.Controls.Xaml
{    
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadGridView.
    /// </summary>
    public class AggregateResultsList : ItemsControl, IAggregateResultsList
    {
        #region Public Methods

        public IList<GridViewAggregateResultCell> AggregateResultCells
        {
            get
            {
                // The aggregate cells live under the first items container, so with no children
                // there is nothing to search.
                var presenter = this.ContentPresenter;
                if (presenter != null && presenter.Children.Count > 0)
                    return presenter.Find.AllByType<GridViewAggregateResultCell>();

                // Callers get null rather than an empty list; the explicit interface getter hands
                // out an empty list instead.
                return null;
            }
        }

        #endregion // Public Methods

        #region Private Methods

        private ItemsPresenter ItemsPresenter
        {
            get
            {
                return Find.ByType<ItemsPresenter>();
            }
        }

        private ContentPresenter ContentPresenter
        {
            get
            {
                // The items host is expected to be a StackPanel inside the ItemsPresenter.
                StackPanel itemsHost = ItemsPresenter.Find.ByType<StackPanel>();
                if (itemsHost.Children.Count > 0)
                    return itemsHost.Find.AllByType<ContentPresenter>()[0];

                // With an empty host this returns null, and AggregateResultCells then returns null
                // as well.
                return null;
            }
        }

        #endregion // Private Methods

        #region Explicit Interface Implementation

        IList<IGridViewAggregateResultCell> IAggregateResultsList.AggregateResultCells
        {
            get
            {
                // Builds a new list of the interface type, since an IList of the concrete cell
                // type cannot be handed out directly.
                return (AggregateResultCells ?? new List<GridViewAggregateResultCell>()).Select(c => (IGridViewAggregateResultCell)c).ToList();
            }
        }

        #endregion // Explicit Interface Implementation
    }

}
