/*
 * Delegate for writing a formatted line from a format string and its arguments.
 */
namespace ArtOfTest.WebAii.TestTemplates
{
    public delegate void TestContextWriteLine(string Format, params object[] args);
}
