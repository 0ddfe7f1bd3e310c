/*
 * Exposes the AggregateName of a RadGridView aggregate result cell, reading and writing it as a
 * string automation property on the live control.
 */
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadGridView.
    /// </summary>
    public class GridViewAggregateResultCell : ContentControl, IGridViewAggregateResultCell
    {
        #region Public Methods

        public string AggregateName
        {
            get
            {
                return (string)GetProperty(aggregateNameProperty);
            }
            set
            {
                SetProperty(aggregateNameProperty, value);
            }
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Shared by all instances. The getter casts the fetched value to string, so the property
        /// must hold a string or null.
        /// </summary>
        private static AutomationProperty aggregateNameProperty = new AutomationProperty("AggregateName", typeof(string));

        #endregion // Private Methods
    }

}
