using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StackedSplineAreaChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStackedSplineArea, which contains a number of Chart stacked line in a Chart.
    /// </summary>
    public class StackedSplineAreaChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of StackedSplineAreaList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesStackedSplineArea> cacheStackedSplineAreaList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Stacked Spline Area Series List class.
        /// </summary>
        public StackedSplineAreaChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart stacked spline area in a Chart.
        /// </summary>
        public IList<ChartSeriesStackedSplineArea> StackedSplineAreaList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheStackedSplineAreaList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // stacked spline area series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStackedSplineArea> returnList = new List<ChartSeriesStackedSplineArea>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesStackedSplineArea>());
                    }
                    cacheStackedSplineAreaList = returnList;
                }
                return cacheStackedSplineAreaList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stackedsplineareaseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
