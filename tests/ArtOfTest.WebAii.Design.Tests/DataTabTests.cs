using ArtOfTest.Common.Design.Data;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.TestVisualizer;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The record view's data tab (TestDataViewer, a WinForms control that reads its designer resources when it is
    /// built): it shows the test's built-in table.
    /// </summary>
    public class DataTabTests
    {
        [Fact]
        public void TheDataTabShowsTheTestsBuiltInTable()
        {
            Test test = new Test("Login", "Login.tstest");
            CustomizableDataTable table = new CustomizableDataTable(2, 3);
            test.DataInfo.BuiltInDocument = table;

            using (TestDataViewer viewer = new TestDataViewer())
            {
                viewer.LoadTest(test);

                Assert.Same(table, viewer.dataGridView1.DataSource);
                Assert.True(viewer.dataGridView1.Enabled);
            }
        }
    }
}
