/*
 * Draws each data point of an open-high-low-close series as an OHLC shape created by the shared
 * render target. A palette entry paints the up stroke from its Stroke and the down stroke from its
 * AdditionalStroke, and clearing the palette removes both of those values. The legend marker
 * follows the same pairing. It uses the palette entry when one exists, and otherwise the up and
 * down strokes of a representative visual chosen by the base class.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    public class OhlcSeries : OhlcSeriesBase
    {
        internal override void UpdateLegendBrushes()
        {
            // The palette entry's Stroke becomes the marker fill and its AdditionalStroke the
            // marker stroke, matching the up/down mapping used for the data point visuals.
            PaletteEntry? paletteEntry = this.GetPaletteEntry(this.GetPalette());
            if (paletteEntry != null)
            {
                LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, paletteEntry.Value.Stroke, paletteEntry.Value.AdditionalStroke);
                return;
            }

			// Fallback when no palette entry exists; if the chosen visual is not an OHLC shape the
			// cast gives null and the legend marker is left unchanged.
			IOhlc visual = this.GetBestVisualForLegendMarkerBrushes() as IOhlc;

			if (visual != null)
			{
				this.UpdateLegendMarkerFillAndStrokeFromDefaultVisual(visual);
			}
		}
		
		private void UpdateLegendMarkerFillAndStrokeFromDefaultVisual(IOhlc visual)
		{
			// The up stroke serves as the marker fill and the down stroke as its outline.
			Brush fill = visual.UpStroke;
			Brush stroke = visual.DownStroke;
			LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, fill, stroke);
        }		static OhlcSeries()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OhlcSeries), new FrameworkPropertyMetadata(typeof(OhlcSeries)));
        }

        public OhlcSeries()
        {
        }
		internal override IShape CreateDefaultDataPointVisual()
		{
			return this.sharedRenderTarget.CreateOhlc();
		}
		
		internal override void ApplyPaletteToDefaultVisual(IShape visual, PaletteEntry entry)
		{
			// Default visuals here come from CreateDefaultDataPointVisual, so they are OHLC
			// shapes.
			IOhlc ohlc = visual as IOhlc;
			ohlc.UpStroke = entry.Stroke;
			ohlc.DownStroke = entry.AdditionalStroke;
		}
		
		internal override void ClearPaletteFromDefaultVisual(IShape visual)
		{
			IOhlc ohlc = visual as IOhlc;
			// Clears both palette-applied brushes rather than assigning replacements.
			ohlc.ClearValue(ShapePropertyKeys.UpStrokePropertyKey);
			ohlc.ClearValue(ShapePropertyKeys.DownStrokePropertyKey);
		}
				protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Disabled yields no peer, Basic uses the base peer, and any other mode gets an
			// OhlcSeriesAutomationPeer.
			switch (AutomationManager.AutomationMode)
			{
				case AutomationMode.Disabled:
					return null;
				case AutomationMode.Basic:
					return base.OnCreateAutomationPeer();
				default:
					{
						return new OhlcSeriesAutomationPeer(this);
					}
			}
		}	}
}
