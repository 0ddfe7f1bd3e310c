using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region RangeChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesRangeList, which contains a number of Chart range series in a Chart. (NOT COMPLETE)
    /// </summary>
    public class RangeChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of RangeList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesRange> cacheRangeList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Range Series List class.
        /// </summary>
        public RangeChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart range series in a Chart.
        /// </summary>
        public IList<ChartSeriesRange> RangeList
        {
            get
            {
                // A null result is not cached, so the panel search repeats until a panel is found.
                if (cacheRangeList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // range series whatever its real type.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesRange> returnList = new List<ChartSeriesRange>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesRange>());
                    }
                    cacheRangeList = returnList;
                }
                return cacheRangeList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "rangeseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
