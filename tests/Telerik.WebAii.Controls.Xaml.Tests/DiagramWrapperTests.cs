using System;
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Wpf;
using ArtOfTest.WebAii.Xaml;
using Xunit;
using Wpf = Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Tests
{
    /// <summary>
    /// The WPF diagram and busy-indicator wrappers, reached as the XAML translators reach them: an element
    /// of the control's type cast to its IRad* interface. The tree is the markup the in-process agent sends;
    /// property reads go to an agent that answers from a table.
    /// </summary>
    public class DiagramWrapperTests
    {
        private const string Tree =
            "<Window Uid='1'><Grid Uid='2'>" +
            "<RadDiagram Name='flow' Uid='3'><Canvas Uid='4'>" +
            "<RadDiagramShape Name='start' Uid='5' />" +
            "<RadDiagramShape Name='end' Uid='6' />" +
            "<RadDiagramContainerShape Name='group' Uid='7'><RadDiagramShape Name='inner' Uid='8' /></RadDiagramContainerShape>" +
            "<RadDiagramConnection Name='link' Uid='9' />" +
            "</Canvas></RadDiagram>" +
            "<RadBusyIndicator Name='loading' Uid='10' />" +
            "</Grid></Window>";

        private static WpfWindow NewWindow()
        {
            FrameworkElement.InitKnownWpfControlTypes();
            var window = new WpfWindow("client", new Window(IntPtr.Zero));
            window.VisualTree.Refresh(Tree);
            return window;
        }

        [Fact]
        public void ADiagramCastToItsInterfaceCountsTheShapesAndConnectionsInItsTree()
        {
            FrameworkElement element = NewWindow().Find.ByName("flow");

            IRadDiagram diagram = element.CastAs<IRadDiagram>();

            Assert.IsType<Wpf.RadDiagram>(diagram);
            // Shapes at any depth, the container shape's own shape too; the container shape is not a shape.
            Assert.Equal(new[] { "start", "end", "inner" }, Names(diagram.RadDiagramShapes));
            Assert.Equal("link", Assert.Single(diagram.RadDiagramConnections).Name);
            Assert.IsType<Wpf.RadDiagramConnection>(diagram.RadDiagramConnections[0]);
        }

        [Fact]
        public void ABusyIndicatorCastToItsInterfaceReadsIsBusyFromTheApplication()
        {
            WpfWindow window = NewWindow();
            FrameworkElement element = window.Find.ByName("loading");
            var agent = new TableAgent(window);
            agent.Answers["loading.IsBusy"] = true;
            agent.PointAt(element);

            IRadBusyIndicator busy = element.CastAs<IRadBusyIndicator>();

            Assert.IsType<Wpf.RadBusyIndicator>(busy);
            // False would be the default of an unread flag.
            Assert.True(busy.IsBusy);
        }

        private static List<string> Names(IEnumerable elements)
        {
            var names = new List<string>();
            foreach (FrameworkElement element in elements)
            {
                names.Add(element.Name);
            }
            return names;
        }
    }
}
