using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StackedSplineChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStackedSpline, which contains a number of Chart stacked line in a Chart.
    /// </summary>
    public class StackedSplineChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of StackedSplineList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesStackedSpline> cacheStackedSplineList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Stacked Spline Series List class.
        /// </summary>
        public StackedSplineChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart stacked spline in a Chart.
        /// </summary>
        public IList<ChartSeriesStackedSpline> StackedSplineList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheStackedSplineList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // stacked spline series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStackedSpline> returnList = new List<ChartSeriesStackedSpline>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesStackedSpline>());
                    }
                    cacheStackedSplineList = returnList;
                }
                return cacheStackedSplineList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stackedsplineseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
