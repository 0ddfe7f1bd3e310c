/*
 * Declares an internal class with only an empty public constructor.
 */
namespace ArtOfTest.WebAii.Design.ProjectModel
{
    internal class TestCodeGenerator
    {
        #region Constructors
        public TestCodeGenerator()
        {
        }
        #endregion
    }
}
