/*
 * Draws an OHLC series as candlesticks and maps palette entries onto each candlestick's up and
 * down brushes. The primary stroke and fill of an entry go to the up side, and the additional ones
 * go to the down side. Clearing the palette resets all four brushes. Legend marker brushes come
 * from the active palette entry, or from a realized candlestick when there is no entry.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a technical analysis style series where a candlestick is drawn with its open and close values on price bargraph with its low and high as extremes.
    /// </summary>
    public class CandlestickSeries : OhlcSeriesBase
    {
        static CandlestickSeries()
        {
            // The default style is looked up by the CandlestickSeries key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CandlestickSeries), new FrameworkPropertyMetadata(typeof(CandlestickSeries)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CandlestickSeries" /> class.
        /// </summary>
        public CandlestickSeries()
        {
        }

        internal override IShape CreateDefaultDataPointVisual()
        {
            // Every point gets its own candlestick from the shared render target.
            return this.sharedRenderTarget.CreateCandlestick();
        }

        internal override void ApplyPaletteToDefaultVisual(IShape visual, PaletteEntry entry)
        {
            ICandlestick candleSticks = visual as ICandlestick;
            // Entry.Stroke and Entry.Fill colour the up side. AdditionalStroke and AdditionalFill
            // colour the down side.
            candleSticks.UpStroke = entry.Stroke;
            candleSticks.DownStroke = entry.AdditionalStroke;
            candleSticks.UpFill = entry.Fill;
            candleSticks.DownFill = entry.AdditionalFill;
        }

        internal override void ClearPaletteFromDefaultVisual(IShape visual)
        {
            ICandlestick candleSticks = visual as ICandlestick;
            // All four brushes are cleared, so a removed palette entry leaves no stale up or down
            // colours.
            candleSticks.ClearValue(ShapePropertyKeys.UpStrokePropertyKey);
            candleSticks.ClearValue(ShapePropertyKeys.DownStrokePropertyKey);
            candleSticks.ClearValue(ShapePropertyKeys.UpFillPropertyKey);
            candleSticks.ClearValue(ShapePropertyKeys.DownFillPropertyKey);
        }

        /// <summary>
        /// Creates the automation peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no peer, Basic gives the base peer, and any other mode gives the
            // candlestick peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new CandleStickSeriesAutomationPeer(this);
            }
        }

        internal override void UpdateLegendBrushes()
        {
            PaletteEntry? activeStyle = this.GetPaletteEntry(this.GetPalette());
            if (activeStyle != null)
            {
                // The marker fill takes the up-side fill, falling back to the stroke. The marker
                // stroke takes the down-side fill, falling back to its stroke. For example, an
                // entry with no Fill but a red Stroke gives a red marker fill.
                Brush fillBrush = activeStyle.Value.Fill ?? activeStyle.Value.Stroke;
                Brush strokeBrush = activeStyle.Value.AdditionalFill ?? activeStyle.Value.AdditionalStroke;
                LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, fillBrush, strokeBrush);
            }
            else if (this.GetBestVisualForLegendMarkerBrushes() is ICandlestick visual)
            {
                // With no palette entry, brushes are read from the visual chosen by
                // GetBestVisualForLegendMarkerBrushes, but only if that visual is a candlestick.
                this.UpdateLegendMarkerFillAndStrokeFromDefaultVisual(visual);
            }
        }

        private void UpdateLegendMarkerFillAndStrokeFromDefaultVisual(ICandlestick visual)
        {
            // Uses the same fallback as the palette path, with up-side brushes for fill and
            // down-side brushes for stroke.
            Brush fillBrush = visual.UpFill ?? visual.UpStroke;
            Brush strokeBrush = visual.DownFill ?? visual.DownStroke;
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, fillBrush, strokeBrush);
        }
    }
}
