/*
 * Wraps one slice of a RadChart doughnut series, building on ChartSeriesPie. AssignReference lets
 * the base run first. It then caches the PART_DefiningGeometry path's solid fill color and copies
 * the inherited StartAngle and SweepAngle into the doughnut angle fields.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;


namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// Extended Silverlight wrapper class to manage automation for RadChart Series Doughhnut.
    /// </summary>
    public class ChartSeriesDoughnut : ChartSeriesPie
    {

        private Color color;

        private double doughnutStartAngle;

        private double doughnutSweepAngle;

        public ChartSeriesDoughnut()
        {

        }

        public Color Color
        {
            get
            {
                return color;
            }
        }

        public string DoughnutSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        /// <summary>
        /// DoughnutStartAngle and DoughnutSweepAngle are plain fields. Setting one changes only the
        /// cached number, and the next AssignReference overwrites it.
        /// </summary>
        public double DoughnutStartAngle
        {
            get
            {
                return doughnutStartAngle;
            }
            set
            {
                doughnutStartAngle = value;
            }
        }

        public double DoughnutSweepAngle
        {
            get
            {
                return doughnutSweepAngle;
            }
            set
            {
                doughnutSweepAngle = value;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "doughnut";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Path seriesElementPath = this.Find.ByName<Path>("PART_DefiningGeometry");
            // Color is null when the path's Fill is not a SolidColorBrush.
            this.color = (seriesElementPath.Fill as SolidColorBrush) == null ? null : (seriesElementPath.Fill as SolidColorBrush).Color;

            // The angles are read after the base call, so they are the inherited values as they
            // stand when the reference is assigned.
            this.doughnutStartAngle = this.StartAngle;
            this.doughnutSweepAngle = this.SweepAngle;
        }

    }
}
