using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StepLineChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStepLine, which contains a number of Chart stacked line in a Chart.
    /// </summary>
    public class StepLineChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of StepLineList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesStepLine> cacheStepLineList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Step Line Series List class.
        /// </summary>
        public StepLineChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart step line in a Chart.
        /// </summary>
        public IList<ChartSeriesStepLine> StepLineList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheStepLineList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // step line series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStepLine> returnList = new List<ChartSeriesStepLine>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesStepLine>());
                    }
                    cacheStepLineList = returnList;
                }
                return cacheStepLineList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "steplineseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
