using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The host's element members that the element explorer calls (Orchestrator.Elements.cs), without a window.
    /// </summary>
    public class OrchestratorElementsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "OrchestratorElements" + Guid.NewGuid().ToString("N"));

        public OrchestratorElementsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static ElementDescriptor UserName()
        {
            return new ElementDescriptor("UserName", new PageUri(new Uri("http://127.0.0.1/login"), "Login"), null, null,
                new HtmlFindExpressionElement(new HtmlFindExpression("id=user"), "UserName"), typeof(HtmlInputText), string.Empty);
        }

        // Job: the explorer's "add element" keeps an element no step owns in the active test (which the host reports
        // when it opens the test) and in the project's elements tree.
        [Fact]
        public void An_element_added_without_a_step_joins_the_active_test_and_the_projects_tree()
        {
            var project = new Project(_folder);
            var test = new Test("Login", "Login.tstest") { Project = project };
            var host = new Orchestrator { Project = project };
            object opened = null;
            host.ActiveTestChanged += (s, e) => opened = e.NewTest;
            host.ActiveTest = test;

            var descriptor = UserName();
            host.AddIndependentElement(descriptor, Rectangle.Empty);

            Assert.Same(test, opened);
            Assert.Contains(descriptor, test.IndependentDescriptors);
            Assert.True(descriptor.IsIndependent);
            Assert.NotNull(project.Elements.Find(descriptor.GetBranch()));
        }

        // The explorer's placeholder element (no page yet, to be mapped later) goes under the tree's placeholders.
        [Fact]
        public void A_placeholder_element_joins_the_projects_placeholders()
        {
            var project = new Project(_folder);
            var test = new Test("Login", "Login.tstest") { Project = project };
            var host = new Orchestrator { Project = project, ActiveTest = test };
            var placeholder = new FindExpressionElement { TechnologyType = TechnologyType.Html, FriendlyName = "Element", Kind = (int)NodeKindSpecial.DummyElements };
            placeholder.FindExpressions.Add(new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new DummyFindExpression(new[] { "Name=" + Guid.NewGuid() })));
            var descriptor = new ElementDescriptor("$$Independent$$", null, null, null, placeholder, null, true, string.Empty);

            host.AddIndependentElement(descriptor, Rectangle.Empty);

            Assert.Same(placeholder, descriptor.GetBranch().NodeData);
            Assert.True(project.Elements.HasDummyElements);
            Assert.Contains(descriptor, test.IndependentDescriptors);
        }
    }
}
