using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The project explorer's tree items (ProjectViewItemModelBase): the source-control state an item shows, and a code
    /// file's item in step with its file.
    /// </summary>
    public class ProjectTreeItemTests
    {
        private static ProjectViewLightCodeFileItemModel CodeFileItem(out LightCodeFile file)
        {
            string root = Path.Combine(Path.GetTempPath(), "proj");
            file = new LightCodeFile("key", Path.Combine(root, "Login.tstest.cs"), root);
            return new ProjectViewLightCodeFileItemModel(file);
        }

        [Theory]
        [InlineData(SourceControlStatus.None, VisualSourceControlStatus.Uncontrolled)]
        [InlineData(SourceControlStatus.Unmodified, VisualSourceControlStatus.Unmodified)]
        [InlineData(SourceControlStatus.CheckedOutForAdd | SourceControlStatus.LocallyModified, VisualSourceControlStatus.LocallyAdded)]
        [InlineData(SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyModified, VisualSourceControlStatus.CheckedOutAndRemotelyModified)]
        [InlineData(SourceControlStatus.LocallyModified, VisualSourceControlStatus.CheckedOut)]
        [InlineData(SourceControlStatus.ToCheckout, VisualSourceControlStatus.Offline)]
        public void An_item_shows_the_first_state_its_flags_hold_in_order_of_priority(SourceControlStatus status, VisualSourceControlStatus shown)
        {
            LightCodeFile file;
            var item = CodeFileItem(out file);
            item.SourceControlStatus = status;
            Assert.Equal(shown, item.VisualSourceControlStatus);
        }

        [Fact]
        public void A_code_file_item_shows_the_file_name_and_follows_its_dirty_and_in_development_states()
        {
            LightCodeFile file;
            var item = CodeFileItem(out file);
            Assert.Equal("Login.tstest.cs", item.DisplayName);

            file.IsDirty = true;
            Assert.True(item.IsDirty);

            item.InDevelopment = true;
            Assert.True(file.InDevelopment);
        }

        [Fact]
        public void The_details_overview_shows_the_panel_of_the_selection_and_keeps_it_for_an_empty_one()
        {
            LightCodeFile file;
            var codeItem = CodeFileItem(out file);
            var overview = new TestDetailsOverviewModel();

            overview.Update(new List<ProjectViewItemModelBase> { codeItem });
            Assert.True(overview.CodeModel.IsVisible);
            Assert.False(overview.MultiItemsModel.IsVisible);

            overview.Update(new List<ProjectViewItemModelBase>());
            Assert.True(overview.CodeModel.IsVisible);

            overview.Update(new List<ProjectViewItemModelBase> { codeItem, CodeFileItem(out file) });
            Assert.True(overview.MultiItemsModel.IsVisible);
            Assert.False(overview.CodeModel.IsVisible);
        }
    }
}
