using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region SplineRangeChartSeriesList

    #region Class DefinitionS
    /// <summary>
    /// Represents the ChartSeriesSplineRangeList, which contains a number of Chart spline range series in a Chart. (NOT COMPLETE)
    /// </summary>
    public class SplineRangeChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of SplineRangeList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesSplineRange> cacheSplineRangeList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Spline Range Series List class.
        /// </summary>
        public SplineRangeChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart spline range series in a Chart.
        /// </summary>
        public IList<ChartSeriesSplineRange> SplineRangeList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheSplineRangeList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // spline range series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesSplineRange> returnList = new List<ChartSeriesSplineRange>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesSplineRange>());
                    }
                    cacheSplineRangeList = returnList;
                }
                return cacheSplineRangeList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "splinerangeseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
