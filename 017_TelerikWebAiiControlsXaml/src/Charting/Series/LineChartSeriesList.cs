using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region LineChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesLineList, which contains a number of Chart line series in a Chart. (NOT COMPLETE)
    /// </summary>
    public class LineChartSeriesList : ItemsControl
    {
        #region Fields (2)

        /// <summary>
        /// Filled on first read of LineList and never refreshed, so later changes to the chart are
        /// not seen.
        /// </summary>
        private IList<ChartSeriesLine> cacheLineList;
        private Color color = null;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Line Series List class.
        /// </summary>
        public LineChartSeriesList()
            : base()
        {
        }

        #endregion

        #region Properties (2)

        public Color Color
        {
            get
            {
                return color;
            }
        }

        /// <summary>
        /// Finds the chart line series in a Chart.
        /// </summary>
        public IList<ChartSeriesLine> LineList
        {
            get
            {
                // A null result is not cached, so the search repeats on each read until a panel is
                // found.
                if (cacheLineList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel found is read; series in any other panel
                    // are left out.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesLine> returnList = new List<ChartSeriesLine>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesLine>());
                    }
                    cacheLineList = returnList;
                }
                return cacheLineList;
            }
        }

        #endregion Properties

        #region Methods (2)

        #region Public Methods (1)

        //Add more register appoarch to avoid interference with series panel.
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The colour is taken from the stroke of the top border path; a non-solid stroke gives
            // a null colour.
            SolidColorBrush ColorBrush = Find.ByName<Path>("PART_TopBorderLine").Stroke as SolidColorBrush;
            this.color = (ColorBrush == null) ? null : ColorBrush.Color;
        }

        #endregion Public Methods

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "lineseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
