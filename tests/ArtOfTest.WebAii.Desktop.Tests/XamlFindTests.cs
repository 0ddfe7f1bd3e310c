using System;
using System.Linq;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Wpf;
using Xunit;
using WpfControls = ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace ArtOfTest.WebAii.Desktop.Tests
{
    /// <summary>
    /// Finds in a WPF window's visual tree. The tree is the markup the in-process agent sends
    /// (type, Name, AutomationId, BaseType, Uid, then a TextBlock's text), read into a window
    /// known only by its handle.
    /// </summary>
    public class XamlFindTests
    {
        internal const string Tree =
            "<Window Uid='1'><Border Uid='2'><AdornerDecorator Uid='3'><ContentPresenter Uid='4'><Grid Uid='5'>" +
            "<Button Name='okButton' Uid='6'><TextBlock Uid='7'>OK</TextBlock></Button>" +
            "<CheckBox AutomationId='showCheck' Uid='8'><TextBlock Uid='9'>Show</TextBlock></CheckBox>" +
            "<Button Name='cancelButton' Uid='10'><TextBlock Uid='11'>Cancel</TextBlock></Button>" +
            "</Grid></ContentPresenter></AdornerDecorator></Border></Window>";

        internal static WpfWindow NewWindow()
        {
            // A window registers the WPF wrapper types when it connects.
            FrameworkElement.InitKnownWpfControlTypes();
            var window = new WpfWindow("client", new Window(IntPtr.Zero));
            window.VisualTree.Refresh(Tree);
            return window;
        }

        private class MainWindow : XamlElementContainer
        {
            public MainWindow(VisualFind find) : base(find) { }
        }

        [Fact]
        public void ContainerGetsTheSameElementByXamlPathAsTheFind()
        {
            // The job of the automation example: a window container gets its controls by XamlPath.
            using (var manager = new Manager(false))
            {
                manager.Start();
                WpfWindow window = NewWindow();
                var container = new MainWindow(window.Find);
                const string path = "XamlPath=/Border[0]/AdornerDecorator[0]/ContentPresenter[0]/Grid[0]/Button[1]";

                FrameworkElement byGet = container.Get(path);
                FrameworkElement byFind = window.Find.ByExpression(new XamlFindExpression(path));

                Assert.Equal("cancelButton", byGet.Name);
                Assert.Same(byFind, byGet);
                Assert.Equal("showCheck", container.Get<WpfControls.CheckBox>("XamlPath=/Border[0]/AdornerDecorator[0]/ContentPresenter[0]/Grid[0]/CheckBox[0]").AutomationId);
            }
        }

        [Theory]
        [InlineData("Name=okButton", "6")]
        [InlineData("AutomationId=showCheck", "8")]
        [InlineData("XamlTag=checkbox", "8")]
        [InlineData("TextContent=Cancel", "11")]
        [InlineData("Name=~cancel", "10")]
        [InlineData("XamlPath=/Border[0]/AdornerDecorator[0]/ContentPresenter[0]/Grid[0]/Button[0]/TextBlock[0]", "7")]
        public void ClausesFindTheElement(string clause, string uid)
        {
            FrameworkElement found = NewWindow().Find.ByExpression(new XamlFindExpression(clause));

            Assert.Equal(uid, found.Uid);
        }

        [Fact]
        public void ClausesOfAnExpressionMustAllMatch()
        {
            var find = NewWindow().Find;

            Assert.Equal("11", find.ByExpression(new XamlFindExpression("XamlTag=textblock", "TextContent=~Can")).Uid);
            Assert.Null(find.ByExpression(new XamlFindExpression("XamlTag=button", "TextContent=~Can")));
            Assert.Equal(2, find.AllByExpression(new XamlFindExpression("XamlTag=button")).Count);
        }

        [Fact]
        public void AnExpressionThatMatchesNothingFindsNothing()
        {
            var find = NewWindow().Find;

            Assert.Null(find.ByExpression(new XamlFindExpression("Name=missing")));
            Assert.Null(find.ByExpression(new XamlFindExpression("XamlPath=/Border[0]/Grid[0]")));
            Assert.Empty(find.AllByExpression(new XamlFindExpression("XamlTag=slider")));
        }

        [Fact]
        public void AListFindBeforeTheTreeIsLoadedFindsNothing()
        {
            FrameworkElement.InitKnownWpfControlTypes();
            var find = new WpfWindow("client", new Window(IntPtr.Zero)).Find;
            find.Strategy = FindStrategy.WhenNotVisibleReturnNull;

            Assert.Empty(find.AllByTextContent("OK"));
        }

        [Fact]
        public void TheElementsKeepTheTreeShape()
        {
            FrameworkElement grid = NewWindow().Find.ByExpression(new XamlFindExpression("XamlTag=grid"));

            Assert.Equal(new[] { "6", "8", "10" }, grid.Children.Select(c => c.Uid).ToArray());
            Assert.Equal("4", grid.Parent().Uid);
        }
    }
}
