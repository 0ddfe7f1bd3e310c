/*
 * Win/loss sparkline built on the column sparkline: it turns on negative point indicators, wraps
 * each source item as a SparklineWinLossDataPoint, and pins the zero baseline to the vertical
 * middle of the control. Because the baseline is fixed rather than derived from the data, wins and
 * losses are drawn around the same line whatever their values.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a control that visualizes a set of Win/Loss data points.
    /// </summary>
    [System.Windows.TemplatePart(Name = "PART_IndicatorsContainer", Type = typeof(Sparklines.ColumnsContainer))]
    [System.ComponentModel.LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    [TelerikToolboxCategory("Data Visualization")]
    public class RadWinLossSparkline : RadColumnSparkline
    {
        static RadWinLossSparkline()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadWinLossSparkline), new FrameworkPropertyMetadata(typeof(RadWinLossSparkline)));
        }

        public RadWinLossSparkline()
        {
            // Set in the constructor, so it is only a default and can be overridden by a style or
            // by the caller.
            this.ShowNegativePointIndicators = true;
        }

        /// <summary>
        /// Every source item is wrapped in a SparklineWinLossDataPoint view, replacing the column
        /// sparkline's point type.
        /// </summary>
        internal override Telerik.Windows.Controls.Sparklines.IDataPointsCollectionView<Sparklines.SparkDataPoint> GenerateDataPointsView(System.Collections.IEnumerable newSource)
        {
            return new Telerik.Windows.Controls.Sparklines.DataPointsCollectionView<Sparklines.SparklineWinLossDataPoint>(newSource);
        }

        /// <summary>
        /// Raises the Initialized event and applies the default style key.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains event data.</param>
        [Description("Raises the E:System.Windows.FrameworkElement.Initialized event. This method is invoked whenever P:System.Windows.FrameworkElement.IsInitialized is set to true internally.")]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after base initialization, so this type's default style key replaces the one
            // set by the column sparkline.
            StyleManager.SetDefaultStyleKey(this, typeof(RadWinLossSparkline));
        }

        protected override void CalculateYPosition()
        {
            // The baseline is always half the height, whatever the data range: for ActualHeight 40
            // it is 40 - 20 = 20.
            this.ZeroYPosition = this.ActualHeight - 0.5 * this.ActualHeight;
        }
    }
}
