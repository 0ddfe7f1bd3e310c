/*
 * Registers the RadChart translators as one Xaml group, with the Chart icon taken from the
 * resources. LoadLocators fills Translators with forty-four new translator instances: the chart,
 * its area, grid lines, legend, panel, title and axes, one translator per series kind, and the
 * series item labels. The translators shown link to each other through ParentLocators, not through
 * this list: the chart area sits under the chart, the grid lines, panel and item labels sit under
 * the chart area, and the series sit under the panel. Each call to LoadLocators creates fresh
 * instances.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;

    public class ChartTranslatorGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// The name the group reports for the control it covers.
        /// </summary>
        public override string ControlName
        {
            get { return "RadChart"; }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            // Icon image taken from the assembly's Properties resources.
            get { return Resources.Chart; }
        }

        public override TechnologyType TechnologyType
        {
            // The group works on Xaml elements, which matches the XamlFindExpression locators its
            // translators build.
            get { return TechnologyType.Xaml; }
        }

        /// <summary>
        /// Each line adds one new translator; the list places the element translators before the
        /// series ones, apart from the few added near the end.
        /// </summary>
        public override void LoadLocators()
        {
            // ChartTranslator comes first in the list; ChartAreaTranslator names it as its parent.
            this.Translators.Add(new ChartTranslator());
            this.Translators.Add(new ChartAreaTranslator());
            this.Translators.Add(new ChartHorizontalGridlinesTranslator());
            this.Translators.Add(new ChartLegendItemTranslator());
            this.Translators.Add(new ChartLegendTranslator());
            this.Translators.Add(new ChartPanelTranslator());
            this.Translators.Add(new ChartTitleTranslator());
            this.Translators.Add(new ChartVerticalGridlinesTranslator());
            this.Translators.Add(new ChartXAxisItemTranslator());
            this.Translators.Add(new ChartXAxisLabelTranslator());
            this.Translators.Add(new ChartXAxisTranslator());
            this.Translators.Add(new ChartYAxisItemTranslator());
            this.Translators.Add(new ChartYAxisLabelTranslator());
            this.Translators.Add(new ChartYAxisMinorTicksTranslator());
            this.Translators.Add(new ChartYAxisTranslator());
            // The series translators start here; the four series translators shown each name
            // ChartPanelTranslator as their parent.
            this.Translators.Add(new ChartSeriesAreaTranslator());
            this.Translators.Add(new ChartSeriesBarTranslator());
            this.Translators.Add(new ChartSeriesBubbleTranslator());
            this.Translators.Add(new ChartSeriesCandleStickTranslator());
            this.Translators.Add(new ChartSeriesDoughnutTranslator());
            this.Translators.Add(new ChartSeriesHorizontalBarTranslator());
            this.Translators.Add(new ChartSeriesHorizontalStackedBar100Translator());
            this.Translators.Add(new ChartSeriesHorizontalStackedBarTranslator());
            this.Translators.Add(new ChartSeriesLineTranslator());
            this.Translators.Add(new ChartSeriesPieTranslator());
            this.Translators.Add(new ChartSeriesRangeTranslator());
            this.Translators.Add(new ChartSeriesSplineAreaTranslator());
            this.Translators.Add(new ChartSeriesSplineRangeTranslator());
            this.Translators.Add(new ChartSeriesSplineTranslator());
            this.Translators.Add(new ChartSeriesStackedArea100Translator());
            this.Translators.Add(new ChartSeriesStackedAreaTranslator());
            this.Translators.Add(new ChartSeriesStackedBar100Translator());
            this.Translators.Add(new ChartSeriesStackedBarTranslator());
            this.Translators.Add(new ChartSeriesStackedLineTranslator());
            this.Translators.Add(new ChartSeriesStackedSplineArea100Translator());
            this.Translators.Add(new ChartSeriesStackedSplineAreaTranslator());
            this.Translators.Add(new ChartSeriesStackedSplineTranslator());
            this.Translators.Add(new ChartSeriesStickTranslator());
            // The X axis minor ticks and item label translators are added among the series ones;
            // the item label translator names ChartAreaTranslator as its parent rather than the
            // panel.
            this.Translators.Add(new ChartXAxisMinorTicksTranslator());
            this.Translators.Add(new ChartSeriesItemLabelTranslator());
            // The step line, step area and range bar series translators are added after the item
            // labels and close out the list.
            this.Translators.Add(new ChartSeriesStepLineTranslator());
            this.Translators.Add(new ChartSeriesStepAreaTranslator());
            this.Translators.Add(new ChartSeriesRangeBarTranslator());
            this.Translators.Add(new ChartSeriesHorizontalRangeBarTranslator());
        }
    }
}
