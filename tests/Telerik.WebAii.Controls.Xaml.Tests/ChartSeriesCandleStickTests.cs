using System;
using System.Collections.Generic;
using System.Reflection;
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
            PointAt(agent, window.VisualTree.Root);

            ChartSeriesCandleStick candle = window.Find.ByName("candle").CastAs<ChartSeriesCandleStick>();

            Assert.Equal("200:40:10", candle.CandleStickSeriesColorValue);
            Assert.Equal(30.0, candle.RectangleHeight);
            Assert.Equal(12.0, candle.RectangleWidth);
        }

        private static SolidColorBrush Brush(byte r, byte g, byte b)
        {
            return new SolidColorBrush { Color = new Color { R = r, G = g, B = b } };
        }

        /// <summary>
        /// No application's agent connects to the window here: every element's reference is pointed
        /// at the table agent instead (the proxy setter is internal).
        /// </summary>
        private static void PointAt(ICommunicationProxy agent, FrameworkElement element)
        {
            typeof(AutomationReference).GetProperty("ManagedProxy", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(element.Reference, agent, null);
            foreach (FrameworkElement child in element.Children)
            {
                PointAt(agent, child);
            }
        }

        /// <summary>
        /// Stands in for the application's agent: answers property reads from a table by element
        /// and property name.
        /// </summary>
        private class TableAgent : ICommunicationProxy
        {
            private readonly IApplication window;
            public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

            public TableAgent(IApplication window)
            {
                this.window = window;
            }

            public object GetProperty(AutomationProperty property, IAutomationPeer peer)
            {
                return Answers[((FrameworkElement)peer).Name + "." + property.Name];
            }

            public void SetProperty(AutomationProperty property, IAutomationPeer peer, object value) { throw new NotSupportedException(); }
            public object InvokeMethod(AutomationMethod method, IAutomationPeer peer) { throw new NotSupportedException(); }
            public string GetVisualTree(string startAt) { throw new NotSupportedException(); }
            public string GetVisualTree(string startAt, string hash) { throw new NotSupportedException(); }
            public string GetVisualTree(IAutomationPeer root) { throw new NotSupportedException(); }
            public string GetVisualTree(IAutomationPeer root, string hash) { throw new NotSupportedException(); }
            public string GetAllVisualTrees() { throw new NotSupportedException(); }
            public object GetRectangle(IAutomationPeer peer) { throw new NotSupportedException(); }
            public object GetRectangle(IAutomationPeer peer, int maxUiBlockingTime) { throw new NotSupportedException(); }
            public object GetRectangle(IAutomationPeer peer, IAutomationPeer relativeTo) { throw new NotSupportedException(); }
            public void Highlight(IAutomationPeer peer, bool clear) { throw new NotSupportedException(); }
            public int GetPeerHashCode(IAutomationPeer peer) { throw new NotSupportedException(); }
            public void PublishKnownControlTypes(List<string> knownTypes) { throw new NotSupportedException(); }
            public string GetTextRecursive(AutomationReference reference) { throw new NotSupportedException(); }
            public Visibility GetVisibility(IAutomationPeer peer) { throw new NotSupportedException(); }
            public void ScrollToVisible(IAutomationPeer peer) { throw new NotSupportedException(); }
            public Dictionary<string, string> GetProperties(IAutomationPeer peer) { throw new NotSupportedException(); }
            public int GetVirtualizedViewportOffset(IAutomationPeer peer) { throw new NotSupportedException(); }
            public IApplication Application { get { return window; } }
        }
    }
}
