namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The kind of tests a test list (.aiilist) runs; a performance list runs its tests with profiling.
    /// </summary>
    public enum TestListType
    {
        Automated,
        Manual,
        Performance
    }
}
