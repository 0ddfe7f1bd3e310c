using System;
using System.Drawing;
using System.IO;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using Autofac;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// An element's control type, changed on the element of the project's elements tree, reaches the descriptors the
    /// element stands for (ElementNode listens for the element data's "ControlType" change).
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class ElementControlTypeTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ElementControlType" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator _previous = Orchestrator.Current;
        private readonly ILifetimeScope _previousScope = LightTestExtensions.ScopedContainer;

        public ElementControlTypeTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Orchestrator.Current = _previous;
            if (LightTestExtensions.ScopedContainer != _previousScope)
            {
                LightTestExtensions.ScopedContainer.Dispose();
                LightTestExtensions.ScopedContainer = _previousScope;
            }
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void A_control_type_changed_on_the_trees_element_is_written_to_its_descriptor()
        {
            var project = new Project(_folder);
            var test = new Test("Login", "Login.tstest") { Project = project };
            var host = new Orchestrator { Project = project, ActiveTest = test };
            Orchestrator.Current = null;
            var scope = new ContainerBuilder();
            scope.RegisterInstance(new LightTestsProvider { Project = project });
            LightTestExtensions.ScopedContainer = scope.Build();
            var descriptor = new ElementDescriptor("UserName", new PageUri(new Uri("http://127.0.0.1/login"), "Login"), null, null,
                new HtmlFindExpressionElement(new HtmlFindExpression("id=user"), "UserName"), typeof(HtmlInputText), string.Empty);
            host.AddIndependentElement(descriptor, Rectangle.Empty);
            ElementNode node = project.Elements.Find(descriptor.GetBranch());

            ((FindExpressionElement)node.NodeData).ControlType = typeof(HtmlInputCheckBox);

            Assert.Equal(typeof(HtmlInputCheckBox), descriptor.HtmlControlType);
        }
    }
}
