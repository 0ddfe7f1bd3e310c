using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The elements that the find element dialog's element selector (SelectElementModel) offers for the technology
    /// of the element being found.
    /// </summary>
    public class SelectElementModelTests
    {
        // A web page's elements are offered for web and WPF elements (and for any technology); a WPF application's
        // only for WPF elements and for any technology.
        [Theory]
        [InlineData(TechnologyType.Web, new[] { "Login" })]
        [InlineData(TechnologyType.Wpf, new[] { "Login", "app" })]
        [InlineData(TechnologyType.Any, new[] { "Login", "app" })]
        [InlineData(TechnologyType.Html, new string[0])]
        public void The_selector_offers_the_hosts_whose_elements_fit_the_technology(TechnologyType technology, string[] hosts)
        {
            var root = ElementNode.CreateNodeNoDescriptor(new RootNodeData());
            var web = new HtmlFindExpressionElement(new HtmlFindExpression("id=user"), "UserName");
            root.AddChild(new ElementDescriptor("UserName", new PageUri(new Uri("http://127.0.0.1/login"), "Login"), null, null, web, typeof(HtmlInputText), string.Empty).GetBranch());
            var wpf = new FindExpressionElement(new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Wpf, new HtmlFindExpression("XamlTag=button")) },
                "Ok", TechnologyType.Wpf, ProjectModelNodeKind.ElementNode);
            root.AddChild(new ElementDescriptor("Ok", new WpfAppNode("app.exe"), new WpfWindowNode("Main"), wpf, typeof(HtmlControl)).GetBranch());

            var model = new SelectElementModel();
            model.Initialize(null, root, technology);

            Assert.Equal(hosts, model.Nodes.Where(n => n.Parent == null).Select(n => n.ElementNode.Name));
            Assert.All(model.Nodes.Where(n => n.Parent == null), n => Assert.Single(n.Children));
        }
    }
}
