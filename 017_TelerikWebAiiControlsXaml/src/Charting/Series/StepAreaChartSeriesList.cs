using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region StepAreaChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesStepArea, which contains a number of Chart stacked line in a Chart.
    /// </summary>
    public class StepAreaChartSeriesList : ItemsControl
    {
        #region Fields (1)

        /// <summary>
        /// Filled on first read of StepAreaList and kept for the life of this wrapper.
        /// </summary>
        private IList<ChartSeriesStepArea> cacheStepAreaList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Step Area Series List class.
        /// </summary>
        public StepAreaChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Finds the chart step area in a Chart.
        /// </summary>
        public IList<ChartSeriesStepArea> StepAreaList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheStepAreaList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read, and every child is wrapped as a
                    // step area series.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesStepArea> returnList = new List<ChartSeriesStepArea>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesStepArea>());
                    }
                    cacheStepAreaList = returnList;
                }
                return cacheStepAreaList;
            }
        }

        #endregion Properties

        #region Methods (1)

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "stepareaseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
