using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region SplineAreaChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesAreaSplineList, which contains a number of Chart spline area series in a Chart. (NOT COMPLETE)
    /// </summary>
    public class SplineAreaChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of SplineAreaList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesSplineArea> cacheSplineAreaList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Spline Area Series List class.
        /// </summary>
        public SplineAreaChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart spline area series in a Chart.
        /// </summary>
        public IList<ChartSeriesSplineArea> SplineAreaList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheSplineAreaList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // spline area series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesSplineArea> returnList = new List<ChartSeriesSplineArea>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesSplineArea>());
                    }
                    cacheSplineAreaList = returnList;
                }
                return cacheSplineAreaList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "splineareaseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
