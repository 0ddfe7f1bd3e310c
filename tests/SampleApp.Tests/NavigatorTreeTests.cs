using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Xml.Linq;
using SampleApp.Controller;
using SampleApp.models;
using Xunit;

namespace SampleApp.Tests
{
    // The navigator tree that the sample application loads from its XML resource (LoadNavigator needs the
    // WPF resource stream, so the tree is built from the same XML through GetNodes).
    public class NavigatorTreeTests
    {
        static ObservableCollection<NavigatorTreeModel> Load(string xml)
        {
            MethodInfo getNodes = typeof(NavigatorModelController).GetMethod("GetNodes", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                return (ObservableCollection<NavigatorTreeModel>)getNodes.Invoke(new NavigatorModelController(), new object[] { XDocument.Parse(xml).Root, null });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void NestedNodesBecomeATreeWithTheirProperties()
        {
            var roots = Load(
                "<navigator>" +
                "<navnode name='Reports'><gwproperties><viewservice>Folder</viewservice><treeopen>True</treeopen></gwproperties>" +
                "<navnode name='Sales'><gwproperties><gguid>g-1</gguid><viewservice>report</viewservice></gwproperties></navnode>" +
                "</navnode>" +
                "<navnode><other/></navnode>" +
                "</navigator>");

            Assert.Equal(2, roots.Count);
            NavigatorTreeModel folder = roots[0];
            Assert.Equal("Reports", folder.Text);
            Assert.True(folder.IsFolder);
            Assert.True(folder.IsSubTreeOpen);
            Assert.True(folder.IsExpanded);
            Assert.Null(folder.ParentNode);

            var child = (NavigatorTreeModel)Assert.Single(folder.SubItems);
            Assert.Same(folder, child.ParentNode);
            Assert.Equal("g-1", child.Guid);
            Assert.Equal("REPORT", child.ViewService);
            Assert.False(child.IsFolder);
            Assert.False(child.IsSubTreeOpen);

            Assert.Equal(string.Empty, roots[1].Name);
            Assert.Empty(roots[1].SubItems);
        }

        [Theory]
        [InlineData("yes", true)]
        [InlineData("false", false)]
        public void TreeOpenMustBeABoolean(string treeOpen, bool throws)
        {
            string xml = "<navigator><navnode name='A'><gwproperties><treeopen>" + treeOpen + "</treeopen></gwproperties></navnode></navigator>";
            if (throws)
            {
                Assert.Throws<FormatException>(() => Load(xml));
            }
            else
            {
                Assert.False(Load(xml)[0].IsSubTreeOpen);
            }
        }
    }
}
