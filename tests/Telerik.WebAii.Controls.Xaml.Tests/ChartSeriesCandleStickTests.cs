using System;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Wpf;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using Xunit;

namespace Telerik.WebAii.Controls.Xaml.Tests
{
    /// <summary>
    /// The chart's candlestick wrapper reading its parts when it is given its element: the tree is the
    /// markup the agent sends, and the parts' properties come from an agent that answers from a table
    /// by element name.
    /// </summary>
    public class ChartSeriesCandleStickTests
    {
        private const string Tree =
            "<Window Uid='1'><CandleStick Name='candle' Uid='2'><Grid Uid='3'>" +
            "<ParametricLine Name='PART_UpperLine' Uid='4'><Line Name='upperWick' Uid='5' /></ParametricLine>" +
            "<Rectangle Name='PART_CenterRectangle' Uid='6' />" +
            "<ParametricLine Name='PART_LowerLine' Uid='7'><Line Name='lowerWick' Uid='8' /></ParametricLine>" +
            "</Grid></CandleStick></Window>";

        [Fact]
        public void ACandleStickReportsItsBodyColorAndSize()
        {
            FrameworkElement.InitKnownWpfControlTypes();
            var window = new WpfWindow("client", new Window(IntPtr.Zero));
            window.VisualTree.Refresh(Tree);
            var agent = new TableAgent(window);
            agent.Answers["PART_CenterRectangle.Fill"] = Brush(200, 40, 10);
            agent.Answers["PART_CenterRectangle.Height"] = 30.0;
            agent.Answers["PART_CenterRectangle.Width"] = 12.0;
            // The wicks are drawn by their stroke; a line's fill is empty.
            agent.Answers["upperWick.Fill"] = null;
            agent.Answers["lowerWick.Fill"] = null;
            foreach (string line in new[] { "PART_UpperLine", "PART_LowerLine" })
            {
                agent.Answers[line + ".X1"] = 6.0;
                agent.Answers[line + ".Y1"] = 0.0;
                agent.Answers[line + ".X2"] = 6.0;
                agent.Answers[line + ".Y2"] = 10.0;
            }
            agent.PointAt(window.VisualTree.Root);

            ChartSeriesCandleStick candle = window.Find.ByName("candle").CastAs<ChartSeriesCandleStick>();

            Assert.Equal("200:40:10", candle.CandleStickSeriesColorValue);
            Assert.Equal(30.0, candle.RectangleHeight);
            Assert.Equal(12.0, candle.RectangleWidth);
        }

        private static SolidColorBrush Brush(byte r, byte g, byte b)
        {
            return new SolidColorBrush { Color = new Color { R = r, G = g, B = b } };
        }
    }
}
