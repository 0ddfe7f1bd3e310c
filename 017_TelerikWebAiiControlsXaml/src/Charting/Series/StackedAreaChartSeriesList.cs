using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StackedAreaChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStackedAreaList, which contains a number of Chart stackedarea series in a Chart. (NOT COMPLETE)
    /// </summary>
    public class StackedAreaChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of StackedAreaList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesStackedArea> cacheStackedAreaList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Stacked Area Series List class.
        /// </summary>
        public StackedAreaChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart stackedarea series in a Chart.
        /// </summary>
        public IList<ChartSeriesStackedArea> StackedAreaList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheStackedAreaList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // stacked area series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStackedArea> returnList = new List<ChartSeriesStackedArea>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesStackedArea>());
                    }
                    cacheStackedAreaList = returnList;
                }
                return cacheStackedAreaList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stackedareaseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
