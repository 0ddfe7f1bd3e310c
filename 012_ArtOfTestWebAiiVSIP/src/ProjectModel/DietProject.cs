namespace ArtOfTest.WebAiiVSIP.ProjectModel
{
    /// <summary>
    /// The package's light project, made once in its Initialize; the package keeps it and calls nothing of it.
    /// </summary>
    internal class DietProject
    {
    }
}
