/*
 * Outcome of loading a test: success, missing file, empty file, or error.
 */
namespace ArtOfTest.WebAii.Design
{
    public enum LoadTestResult
    {
        Success,
        FileNotFound,
        EmptyFile,
        Error
    }
}
