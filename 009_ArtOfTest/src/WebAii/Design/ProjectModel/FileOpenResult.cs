namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// How opening a test file ended: opened with nothing to read, read into a test, or failed.
    /// </summary>
    public enum FileOpenResult
    {
        Completed,
        DeserializationCompleted,
        Error
    }
}
