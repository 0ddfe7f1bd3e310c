using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The rule by which the dialogs that name a new project or test (CreateProjectDialog, SavaAsTest, TestTypeSelector)
    /// accept a name, checked with the test file's extension appended.
    /// </summary>
    public class FileNameRuleTests
    {
        [Theory]
        [InlineData("Login.tstest", true)]
        [InlineData("   .tstest", false)]
        [InlineData("a/b.tstest", false)]
        public void A_name_is_taken_when_its_name_part_is_not_blank_and_it_holds_no_refused_character(string name, bool valid)
        {
            string error;
            Assert.Equal(valid, FileBasedNode.IsValidFileName(name, out error));
            Assert.Equal(valid, error == null);
        }
    }
}
