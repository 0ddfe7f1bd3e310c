using System.Windows;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// RadPieChart is a class that represents the control RadPieChart in the web page.
    ///</summary>
    public class RadPieChart : Control
    {
        
        /// <summary>
        /// Creates an instance of this control. Use this when this control represents an html that is dynamacially generated.
        /// Note that you will need to set the FindExpression on this object for WebAii to be able to find it.
        /// </summary>
        public RadPieChart() : 
                base()
        {
        }

        /// <summary>
        /// Finds series anywhere under the chart; each read searches again.
        /// </summary>
        public IList<PieSeries> PieSeries
        {
            get { return Find.AllByType<PieSeries>(); }
        }

        public int PieSeriesCount
        {
            get { return PieSeries.Count; }
        }

        public IList<DoughnutSeries> DoughnutSeries
        {
            get { return Find.AllByType<DoughnutSeries>(); }
        }

        public int DoughnutSeriesCount
        {
            get { return DoughnutSeries.Count; }
        }

        /// <summary>
        /// Same layout as the cartesian chart's labels: one inner list per child of
        /// "labelContainer" other than "renderSurface".
        /// </summary>
        public IList<IList<ChartViewSeriesItemLabel>> SeriesItemLabels
        {
            get
            {
                return Find.ByName<Canvas>("labelContainer")
                                     .Children
                                     .Where(p => p.Name != "renderSurface")
                                     .Select(p => p.Children.Select(label => new ChartViewSeriesItemLabel(label.As<TextBlock>())).ToArray()).ToList<IList<ChartViewSeriesItemLabel>>();
            }
        }

        /// <summary>
        /// Counts only the first label group and throws when there are none, so with several series
        /// it does not give the total.
        /// </summary>
        public int PieLabelsCount
        {
            get {  return SeriesItemLabels[0].Count; }
        }

        /// <summary>
        /// Declare the XAML tag of the UI control type to find in the web page.
        /// See the "XamlTag" property of the AutomationObject for more details.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Lookups by type depend on this lower-case tag matching the element.
                return "radpiechart";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
