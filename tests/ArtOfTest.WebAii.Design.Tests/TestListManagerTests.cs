using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The test lists manager (TestListManager): it follows the lists the host reports selected, and deleting them removes
    /// their files and nodes and clears the selection.
    /// </summary>
    public class TestListManagerTests
    {
        [Fact]
        public void DeleteSelectedLists_DeletesTheSelectedListsOnly()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tlm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var folder = new TestListsExplorerTests.ListsFolder(dir);
                var kept = new TestListNode(folder, Path.Combine(dir, "Kept.aiilist"));
                var gone = new TestListNode(folder, Path.Combine(dir, "Gone.aiilist"));
                folder.Children.Add(kept);
                folder.Children.Add(gone);
                File.WriteAllText(kept.FilePath, "<TestList />");
                File.WriteAllText(gone.FilePath, "<TestList />");

                var host = new StandaloneHost();
                var manager = new TestListManager(host);
                var deleted = new List<TestListNode>();
                host.TestListDeleted += (s, e) => deleted.AddRange(e.TestListNodes);

                host.FireTestListSelectionChanged(new List<TestListNode> { gone });
                Assert.Same(gone, manager.SelectedTestList);

                manager.DeleteSelectedLists();

                Assert.False(File.Exists(gone.FilePath));
                Assert.True(File.Exists(kept.FilePath));
                Assert.Equal(new[] { kept }, folder.Children);
                Assert.Equal(new[] { gone }, deleted);
                Assert.Null(manager.SelectedTestList);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
