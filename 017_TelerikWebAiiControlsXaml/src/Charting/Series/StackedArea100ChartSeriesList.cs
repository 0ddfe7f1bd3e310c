/*
 * Finds the series elements of a stacked area 100 chart and returns them wrapped as
 * ChartSeriesStackedArea100 objects. The list is built on the first read and reused after that.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StackedArea100ChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStackedArea100List, which contains a number of Chart stackedarea100 series in a Chart. (NOT COMPLETE)
    /// </summary>
    public class StackedArea100ChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Stays null until StackedArea100List first finds a LinearSeriesPanel; after that it is
        /// never rebuilt, so series added later are not picked up.
        /// </summary>
        private IList<ChartSeriesStackedArea100> cacheStackedArea100List;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Stacked Area100 Series List class.
        /// </summary>
        public StackedArea100ChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart stackedarea100 series in a Chart.
        /// </summary>
        public IList<ChartSeriesStackedArea100> StackedArea100List
        {
            get
            {
                if (cacheStackedArea100List == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // When no panel is found, the getter returns null rather than an empty list
                    // and leaves the cache null, so the next read searches again.
                    if (list.Count == 0) { return null; }
                    // Only the first panel found is used, so with two panels the series in the
                    // second one are not listed.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStackedArea100> returnList = new List<ChartSeriesStackedArea100>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        // Entries keep the panel's child order, so index 0 is the panel's first
                        // child.
                        returnList.Add(child.CastAs<ChartSeriesStackedArea100>());
                    }
                    cacheStackedArea100List = returnList;
                }
                return cacheStackedArea100List;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stackedarea100series"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
