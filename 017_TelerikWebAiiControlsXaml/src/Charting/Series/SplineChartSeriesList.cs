using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    #region SplineChartSeriesList

    #region Class Definition
    /// <summary>
    /// Represents the ChartSeriesSplineList, which contains a number of Chart spline series in a Chart. (NOT COMPLETE)
    /// </summary>
    public class SplineChartSeriesList : ItemsControl
    {
        #region Fields (2)

        /// <summary>
        /// Filled on first read of SplineList and never refreshed afterwards.
        /// </summary>
        private IList<ChartSeriesSpline> cacheSplineList;
        private Color color = null;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized Spline Series List class.
        /// </summary>
        public SplineChartSeriesList()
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
        /// Finds the chart spline series in a Chart.
        /// </summary>
        public IList<ChartSeriesSpline> SplineList
        {
            get
            {
                // A null result is not cached, so the search repeats until a panel is found.
                if (cacheSplineList == null)
                {
                    IList<FrameworkElement> list = Find.AllByType("LinearSeriesPanel");
                    // Returns null rather than an empty list when no LinearSeriesPanel exists.
                    if (list.Count == 0) { return null; }
                    // Only the first LinearSeriesPanel is read; series in other panels are left
                    // out.
                    IList<FrameworkElement> childrenList = list[0].Children;
                    List<ChartSeriesSpline> returnList = new List<ChartSeriesSpline>();
                    foreach (FrameworkElement child in childrenList)
                    {
                        returnList.Add(child.CastAs<ChartSeriesSpline>());
                    }
                    cacheSplineList = returnList;
                }
                return cacheSplineList;
            }
        }

        #endregion Properties

        #region Methods (2)

        #region Public Methods (1)

        //Add more register appoarch to avoid interference with series panel.
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The colour comes from the top border path's stroke; a non-solid stroke gives a null
            // colour.
            SolidColorBrush ColorBrush = Find.ByName<Path>("PART_TopBorderLine").Stroke as SolidColorBrush;
            this.color = (ColorBrush == null) ? null : ColorBrush.Color;
        }

        #endregion Public Methods

        #region Protected Methods (1)

        public override string XamlTag
        {
            get { return "splineseries"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
    #endregion

    #endregion
}
