using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StackedLineChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStackedLine, which contains a number of Chart stacked line in a Chart. (NOT COMPLETE)
    /// </summary>
    public class StackedLineChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of StackedLineList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesStackedLine> cacheStackedLineList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Stacked Line Series List class.
        /// </summary>
        public StackedLineChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart stacked line in a Chart.
        /// </summary>
        public IList<ChartSeriesStackedLine> StackedLineList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheStackedLineList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // stacked line series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStackedLine> returnList = new List<ChartSeriesStackedLine>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesStackedLine>());
                    }
                    cacheStackedLineList = returnList;
                }
                return cacheStackedLineList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stackedlineseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
