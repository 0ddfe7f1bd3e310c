using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StackedSplineArea100ChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStackedSplineArea100, which contains a number of Chart stacked line in a Chart.
    /// </summary>
    public class StackedSplineArea100ChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of StackedSplineArea100List and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesStackedSplineArea100> cacheStackedSplineArea100List;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Stacked Spline Area 100 Series List class.
        /// </summary>
        public StackedSplineArea100ChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart stacked spline area 100 in a Chart.
        /// </summary>
        public IList<ChartSeriesStackedSplineArea100> StackedSplineArea100List
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheStackedSplineArea100List == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // stacked spline area 100 series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStackedSplineArea100> returnList = new List<ChartSeriesStackedSplineArea100>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesStackedSplineArea100>());
                    }
                    cacheStackedSplineArea100List = returnList;
                }
                return cacheStackedSplineArea100List;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stackedsplinearea100series"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
