using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Windows.Data;
using Xunit;

namespace Telerik.Windows.Controls.GridView.Tests
{
    public class HierarchicalCollectionViewTests
    {
        public class Node
        {
            public Node(string name, params Node[] children)
            {
                this.Name = name;
                this.Children = new ObservableCollection<Node>(children);
            }

            public string Name { get; private set; }

            public ObservableCollection<Node> Children { get; private set; }
        }

        [Fact]
        public void ExpandedItemShowsItsChildrenUnderItFollowingTheirChangesAndCollapses()
        {
            var project = new Node("project", new Node("web"), new Node("wpf", new Node("login")));
            var view = new HierarchicalCollectionView(new[] { project, new Node("other") }, item => ((Node)item).Children);

            view.SetExpanded(project, true);
            project.Children.Add(new Node("api"));
            Assert.Equal(new[] { "project", "web", "wpf", "api", "other" }, view.Cast<Node>().Select(n => n.Name));
            Assert.Equal(1, view.GetLevel(project.Children[1]));
            Assert.Same(project, view.GetParentView(project.Children[1]).ParentItem);

            view.SetExpanded(project, false);
            Assert.Equal(new[] { "project", "other" }, view.Cast<Node>().Select(n => n.Name));
        }
    }
}
