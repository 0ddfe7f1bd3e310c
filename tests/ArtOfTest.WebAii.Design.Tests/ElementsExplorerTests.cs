using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.ElementExplorer.Models;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The element explorer's rows over the project's elements tree (a page with its elements), without a window: the
    /// rows follow the tree, the filter by test marks the rows of the test's elements and the way down to them, and
    /// the node kinds by which the explorer tells hosts from elements.
    /// </summary>
    public class ElementsExplorerTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1/login"), "Login");

        private static ElementNode Element(string id, int kind = ProjectModelNodeKind.ElementNode)
        {
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=" + id)) };
            var find = new FindExpressionElement(expressions, id, TechnologyType.Html, kind);
            return new ElementNode(find, new ElementDescriptor(id, Page, null, null, find, typeof(HtmlInputText), string.Empty));
        }

        [Fact]
        public void The_rows_follow_the_elements_tree_and_the_filter_by_test_marks_the_way_down_to_the_tests_elements()
        {
            var root = ElementNode.CreateNodeNoDescriptor(new RootNodeData());
            var page = root.AddChild(ElementNode.CreateNodeNoDescriptor(Page));
            var user = page.AddChild(Element("user"));

            var rootRow = new ElementNodeViewModel(new LightElementNode(root));
            rootRow.SyncChildren(null);
            var pageRow = rootRow.Children[0];
            Assert.Equal("Login", pageRow.Name);
            Assert.Same(rootRow, pageRow.ParentNode);
            Assert.False(pageRow.CanRename);
            Assert.True(pageRow.Children[0].CanRename);

            var password = page.AddChild(Element("password"));
            Assert.Equal(2, pageRow.Children.Count);
            Assert.Same(password, pageRow.Children[1].ElementNode.Node);

            rootRow.UpdateActiveState(new List<ElementDescriptor> { password.AssociatedDescriptor });
            Assert.True(rootRow.IsRelatedToActiveTest);
            Assert.True(pageRow.IsRelatedToActiveTest);
            Assert.False(pageRow.Children[0].IsRelatedToActiveTest);
            Assert.True(pageRow.Children[1].IsRelatedToActiveTest);

            page.Children.Remove(user);
            Assert.Single(pageRow.Children);

            rootRow.UpdateActiveState(new List<ElementDescriptor>());
            Assert.False(pageRow.IsRelatedToActiveTest);
        }

        [Fact]
        public void Pages_and_applications_are_hosts_and_the_element_kinds_resolve_to_a_descriptor()
        {
            Assert.Equal(NodeDataKind.Browser, Page.Kind);
            Assert.Equal(NodeDataKind.WpfApplication, new WpfAppNode(@"C:\apps\Orders.exe").Kind);

            var root = ElementNode.CreateNodeNoDescriptor(new RootNodeData());
            var page = root.AddChild(ElementNode.CreateNodeNoDescriptor(Page));
            foreach (int kind in new[] { NodeDataKind.Independent, NodeDataKind.Dependent, NodeDataKind.Parameterized, LightNodeKind.Element, LightNodeKind.Pattern })
            {
                var element = page.AddChild(Element("k" + kind, kind));
                Assert.Same(Page, element.GetElementDescriptor().PageUri);
                Assert.Same(page, element.GetParentElementOfKind<PageUri>(NodeDataKind.Browser));
            }
        }
    }
}
