/*
 * Declares one parameterless method an implementer uses to update its test list.
 */
namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    public interface ITestLestEditor
    {
        void UpdateTestList();
    }
}
