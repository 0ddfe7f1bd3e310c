using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Silverlight RadChart.
    /// </summary>
    public class RadChart : ContentControl
    {
    
        #region Fields
        /// <summary>
        /// These three are set once at assignment and stay null when the chart has no element of
        /// that type.
        /// </summary>
        ChartArea area;
        ChartLegend legend;
        ChartTitle  title;
       
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the area part of the RadChart.
        /// </summary>
        public ChartArea Area
        {
            get { return this.area; }
        }

        /// <summary>
        /// Gets the legend part of the radChart.
        /// </summary>
        public ChartLegend Legend
        {
            get { return this.legend; }
        }

        /// <summary>
        /// Gets the title part of the radChart
        /// </summary>
        public ChartTitle Title
        {
            get { return this.title; }
        }

        /// <summary>
        /// Gets the number of chart areas in the radChart.
        /// </summary>
        public int NumberOAreasCount
        {
            get
            {
                // Counts by type name, unlike the typed MultipleChartAreas search below; both are
                // searched fresh on each read.
                return Find.AllByType("ChartArea").Count;
            }

        }

        /// <summary>
        /// Gets the list of Chart Areas in a radChart.
        /// </summary>
        public IList<ChartArea> MultipleChartAreas
        {
            get
            {
                return Find.AllByType<ChartArea>();
            }
        }

        /// <summary>
        /// Gets the list of chart titles in a radChart.
        /// </summary>
        public IList<ChartTitle>MultipleChartTitles
        {
            get
            {
                return Find.AllByType<ChartTitle>();
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get { return "radchart"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Only the first area, legend and title are cached; use MultipleChartAreas or
            // MultipleChartTitles when a chart has several.
            IList<FrameworkElement> ChartAreaElements = Find.AllByType("ChartArea");
            // An empty result gives null rather than an exception, so Area can be null.
            this.area = ChartAreaElements.Count == 0 ? null : ChartAreaElements[0].CastAs<ChartArea>();

            IList<FrameworkElement> ChartLegendElements = Find.AllByType("ChartLegend");
            this.legend = ChartLegendElements.Count == 0 ? null : ChartLegendElements[0].CastAs<ChartLegend>();

            IList<FrameworkElement> ChartTitleElements = Find.AllByType("ChartTitle");
            this.title = ChartTitleElements.Count == 0 ? null : ChartTitleElements[0].CastAs<ChartTitle>();

        }
        #endregion
    }
}
