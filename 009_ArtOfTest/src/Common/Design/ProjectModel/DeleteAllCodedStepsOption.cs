/*
 * Enumerates options for deleting all coded steps, with a NotSet value.
 */
namespace ArtOfTest.Common.Design.ProjectModel
{
    public enum DeleteAllCodedStepsOption
    {
        ActiveCodeBehindFile,
        DoNotActiveCodeBehindFile,
        NotSet
    }
}
