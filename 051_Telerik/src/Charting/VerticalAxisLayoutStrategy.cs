/*
 * Lays out a vertical chart axis. It measures the width the axis needs, then places the pan/zoom
 * bar, title, ticks and labels inside the given rectangle, and hides ticks and labels that fall
 * outside a clip rectangle. Each tick or label is placed from its normalized value (0 at the
 * bottom, 1 at the top), scaled by the chart view's vertical zoom and rounded to whole pixels.
 * GetDesiredSize resets and fills the largest visible label width and height, and GetDesiredMargin
 * reads that height, so measuring must come before margins are asked for.
 */
using Telerik.Windows.Data;
using System.Windows;

namespace Telerik.Charting
{
    internal class VerticalAxisLayoutStrategy : AxisModelLayoutStrategy
    {
        /// <summary>
        /// These flags are only read here: they are passed to GetLastLabels, and GetDesiredMargin
        /// uses them to keep an end label's margin when last-label visibility is not Visible.
        /// </summary>
        internal bool cartesianChartHasTopAxis;
        internal bool cartesianChartHasBottomAxis;

        internal override AxisLastLabelVisibility DefaultLastLabelVisibility
        {
            get
            {
                return AxisLastLabelVisibility.Visible;
            }
        }

        internal override double GetZoom()
        {
            return owner.chartArea.view.ZoomHeight;
        }

        /// <summary>
        /// Snaps the end ticks to whole pixels. With thickness 3 the offset is 1; with axis Y 10,
        /// height 200 and zoom 1, the bottom tick gets Y = (int)(10 + 200 - 1 + 0.5) - 1 = 208, and
        /// the top tick gets Y = 9.
        /// </summary>
        internal override void ApplyLayoutRounding()
        {
            var bottomTick = this.owner.BottomOrLeftTick;
            var topicTick = this.owner.TopOrRightTick;
            var tickThickness = this.owner.TickThickness;
            var tickOffset = (int)(tickThickness / 2);

            // fit the last axis tick within the axis height, so that, when the tick thickness is 1, could be visible exactly on the bottom:
            if (bottomTick != null && bottomTick.normalizedValue.IsZero())
            {
                double zoom = this.owner.layoutSlot.Height * this.owner.chartArea.view.ZoomHeight;
                bottomTick.layoutSlot.Y = (int)(owner.layoutSlot.Y + zoom - tickOffset + 0.5);
                // Moving up one pixel puts the tick on the last row inside the axis. For thickness
                // 1 this is row 209 of 10..210, not row 210 just below it.
                bottomTick.layoutSlot.Y -= 1;
            }

            if (topicTick != null && topicTick.normalizedValue.IsOne())
            {
                topicTick.layoutSlot.Y = owner.layoutSlot.Y - tickOffset;
            }
        }

        /// <summary>
        /// A tick counts as visible when its centre Y lies within the clip rectangle, edges
        /// included.
        /// </summary>
        internal override void UpdateTicksVisibility(RadRect clipRect)
        {
            AxisPlotMode plotMode = this.owner.ActualPlotMode;
            bool isIn;
            foreach (AxisTickModel tick in this.owner.ticks)
            {
                isIn = tick.layoutSlot.Center.Y >= clipRect.Y && tick.layoutSlot.Center.Y <= clipRect.Bottom;
                tick.isVisible = isIn;
                if (tick.associatedLabel != null)
                {
                    // In OnTicks mode a label sits on its tick and shares its visibility.
                    // Otherwise it must fit entirely inside the clip rectangle vertically.
                    if (plotMode == AxisPlotMode.OnTicks)
                    {
                        tick.associatedLabel.isVisible = isIn;
                    }
                    else
                    {
                        tick.associatedLabel.isVisible = tick.associatedLabel.layoutSlot.Y >= clipRect.Y && tick.associatedLabel.layoutSlot.Bottom <= clipRect.Bottom;
                    }
                }
            }
        }

        /// <summary>
        /// The order of steps matters. Padding and the pan/zoom bar are taken from the rectangle
        /// first, then the title is placed, then the height is zoomed before ticks and labels use
        /// it.
        /// </summary>
        internal override void Arrange(RadRect availableRect)
        {
            Thickness availablePadding = this.owner.presenter.Margin;

            double titleY;
            // titleY holds the pan/zoom bar's x coordinate. For a left axis the bar goes at the
            // right edge, beside the plot. For a right axis it goes at the left edge, and the
            // rectangle is moved past it.
            if (this.owner.HorizontalLocation == AxisHorizontalLocation.Left)
            {
                availableRect.X -= availablePadding.Right;
                titleY = availableRect.Right - owner.panZoomBar.desiredSize.Width;
            }
            else
            {
                availableRect.X += availablePadding.Left;
                titleY = availableRect.X;
                availableRect.X += owner.panZoomBar.desiredSize.Width;
            }
            
            this.owner.panZoomBar.Arrange(new RadRect(titleY, availableRect.Y, this.owner.panZoomBar.desiredSize.Width, this.owner.panZoomBar.desiredSize.Height), true);
            availableRect.Width -= owner.panZoomBar.desiredSize.Width;

            double titleX;
            if (owner.HorizontalLocation == AxisHorizontalLocation.Left)
                titleX = availableRect.X + availablePadding.Left + availablePadding.Right;
            else
                titleX = availableRect.Right - owner.title.desiredSize.Height - availablePadding.Left - availablePadding.Right;

            // The title's desired height is used as the rectangle width and its desired width as
            // the height. The title is then centred vertically in the unzoomed height.
            owner.title.Arrange(
                new RadRect(titleX, availableRect.Y + (availableRect.Height - owner.title.desiredSize.Width) / 2,
                    owner.title.desiredSize.Height, owner.title.desiredSize.Width), true);
            // Zoom stretches the axis length before rounding. For example, 301 × 1.25 = 376.25
            // becomes 376.
            availableRect.Height *= owner.chartArea.view.ZoomHeight;
            availableRect.Height = (int)(availableRect.Height + 0.5);

            double tickThickness = owner.TickThickness;
            double tickOffset = (int)(tickThickness / 2);
            foreach (AxisTickModel tick in this.owner.ticks)
            {
                double y;
                double x;

                // With Bottom 410, Height 400 and thickness 3 (offset 1), value 0.25 gives y = 410
                // - 100 - 1 = 309. Value 0 gives 409. Value 1 gives 10, with no offset.
                if (tick.normalizedValue == 0)
                    y = availableRect.Bottom - tickOffset;
                else if (tick.normalizedValue == 1)
                    y = availableRect.Y;
                else
                    y = availableRect.Bottom - (double)tick.normalizedValue * availableRect.Height - tickOffset;

                double tickLength = this.owner.GetTickLength(tick);

                // Ticks hug the side that faces the plot, so a left axis's ticks end at its right
                // edge.
                if (this.owner.HorizontalLocation == AxisHorizontalLocation.Left)
                {
                    x = availableRect.Right - tickLength;
                }
                else
                {
                    x = availableRect.X;
                }
                tick.Arrange(new RadRect(x, y, tickLength, tickThickness), true);
            }

            double labelY;
            double labelX;
            double tickLength2 = owner.MajorTickLength;
            // Labels are placed past the major tick length, not each tick's own length. Each is
            // centred vertically on its normalized position measured up from the bottom.
            foreach (AxisLabelModel label in this.owner.labels)
            {
                labelY = (double)label.normalizedPosition * availableRect.Height;

                if (this.owner.HorizontalLocation == AxisHorizontalLocation.Left)
                {
                    labelX = availableRect.Right - tickLength2 - label.desiredSize.Width;
                }
                else
                {
                    labelX = availableRect.X + tickLength2;
                }
                RadRect rect = new RadRect(labelX, availableRect.Bottom - labelY - label.desiredSize.Height / 2, label.desiredSize.Width, label.desiredSize.Height);
                label.Arrange(rect, true);
            }
        }

        /// <summary>
        /// Repeats only the tick part of Arrange, with the same padding, pan/zoom bar and zoom
        /// offsets. This keeps ticks in the same places without placing the title or labels again.
        /// </summary>
        internal override void ArrangeTicks(RadRect availableRect)
        {
            Thickness availablePadding = this.owner.presenter.Margin;

            if (this.owner.HorizontalLocation == AxisHorizontalLocation.Left)
            {
                availableRect.X -= availablePadding.Right;
            }
            else
            {
                availableRect.X += availablePadding.Left;
                availableRect.X += owner.panZoomBar.desiredSize.Width;
            }

            availableRect.Width -= owner.panZoomBar.desiredSize.Width;

            availableRect.Height *= owner.chartArea.view.ZoomHeight;
            availableRect.Height = (int)(availableRect.Height + 0.5);

            double tickThickness = owner.TickThickness;
            double tickOffset = (int)(tickThickness / 2);
            foreach (AxisTickModel tick in this.owner.ticks)
            {
                double y;
                double x;

                if (tick.normalizedValue == 0)
                    y = availableRect.Bottom - tickOffset;
                else if (tick.normalizedValue == 1)
                    y = availableRect.Y;
                else
                    y = availableRect.Bottom - (double)tick.normalizedValue * availableRect.Height - tickOffset;

                double tickLength = this.owner.GetTickLength(tick);

                if (this.owner.HorizontalLocation == AxisHorizontalLocation.Left)
                {
                    x = availableRect.Right - tickLength;
                }
                else
                {
                    x = availableRect.X;
                }
                tick.Arrange(new RadRect(x, y, tickLength, tickThickness), true);
            }
        }

        internal override ValueRange<decimal> GetVisibleRange()
        {
            return this.owner.chartArea.view.VerticalZoomRange;
        }

        /// <summary>
        /// The local visibility is true when last labels are Hidden. Those labels are then turned
        /// off; for any other setting they are turned on.
        /// </summary>
        internal override void UpdateLastLabelsVisibility()
        {
            bool visibility = this.owner.LastLabelVisibility == AxisLastLabelVisibility.Hidden;

            foreach (AxisLabelModel label in this.owner.GetLastLabels(cartesianChartHasBottomAxis, cartesianChartHasTopAxis))
            {
                label.isVisible = !visibility;
            }
        }

        /// <summary>
        /// Returns zero margins if no visible label was measured or labels are not plotted on
        /// ticks. Otherwise each end gets half its end label's height, so a centred label is not
        /// clipped.
        /// </summary>
        internal override RadThickness GetDesiredMargin(RadSize availableSize)
        {
            RadThickness resultMargin = new RadThickness();

            if (this.maxLabelHeight == 0 || this.owner.ActualPlotMode != AxisPlotMode.OnTicks)
                return resultMargin;

            // The bottom margin is kept when last labels are Visible, or when the chart has a
            // bottom axis but no top axis. The top margin follows the same rule with top and
            // bottom swapped.
            resultMargin.Bottom = ((this.owner.LastLabelVisibility == AxisLastLabelVisibility.Visible) || (this.cartesianChartHasBottomAxis && !this.cartesianChartHasTopAxis))
                ? GetDesiredMargin(this.owner.GetBottomOrLeftLabel())
                : 0;

            resultMargin.Top = ((this.owner.LastLabelVisibility == AxisLastLabelVisibility.Visible) || (this.cartesianChartHasTopAxis && !this.cartesianChartHasBottomAxis))
                ? GetDesiredMargin(this.owner.GetTopOrRightLabel())
                : 0;

            return resultMargin;
        }

        /// <summary>
        /// Width is line thickness + major tick length + widest visible label + title height +
        /// pan/zoom bar width + horizontal presenter margins; height stays 0. For example, 1 + 5 +
        /// 40 + 20 + 0 + 0 = 66.
        /// </summary>
        internal override RadSize GetDesiredSize(RadSize availableSize)
        {
            // The maxima are reset before the visibility check, so a hidden axis leaves them at 0
            // and GetDesiredMargin then returns no margin.
            maxLabelHeight = 0;
            maxLabelWidth = 0;

            if (!this.owner.isVisible)
                return RadSize.Empty;

            RadSize desiredSize = new RadSize(owner.LineThickness, 0);
            desiredSize.Width += owner.MajorTickLength;

            foreach (AxisLabelModel label in this.owner.labels)
            {
                if (label.isVisible)
                {
                    if (label.desiredSize.Width > maxLabelWidth)
                        maxLabelWidth = label.desiredSize.Width;
                    if (label.desiredSize.Height > maxLabelHeight)
                        maxLabelHeight = label.desiredSize.Height;
                }
            }

            desiredSize.Width += maxLabelWidth;
            desiredSize.Width += this.owner.title.desiredSize.Height;
            desiredSize.Width += this.owner.panZoomBar.desiredSize.Width;

            Thickness presenterMargin = this.owner.presenter.Margin;
            desiredSize.Width += presenterMargin.Left + presenterMargin.Right;

            return desiredSize;
        }

        /// <summary>
        /// Left empty, so the multiline and none label modes do no extra arranging on this axis.
        /// </summary>
        protected override void ArrangeLabelMultiline(AxisLabelModel label, RadRect rect)
        {
        }

        protected override void ArrangeLabelNone(AxisLabelModel label, RadRect rect)
        {
        }

        /// <summary>
        /// Half the label height is how far a label centred on an end tick reaches past the axis
        /// end.
        /// </summary>
        static double GetDesiredMargin(AxisLabelModel label)
        {
            return label.desiredSize.Height / 2;
        }
    }
}
