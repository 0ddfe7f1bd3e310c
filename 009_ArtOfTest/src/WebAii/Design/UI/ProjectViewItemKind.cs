/*
 * Kinds of node in the project view; Project is explicitly 0.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public enum ProjectViewItemKind
    {
        Project = 0,
        Folder,
        LightTest,
        CodeBehind,
        TestList,
        SolutionFolder
    }

}
