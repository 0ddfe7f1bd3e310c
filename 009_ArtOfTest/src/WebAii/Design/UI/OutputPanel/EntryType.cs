/*
 * Output panel entry severities, and the categories an entry can belong to.
 */
namespace ArtOfTest.WebAii.Design.UI.OutputPanel
{
    public enum EntryType
    {
        Info,
        Error,
        Warning
    }
    public enum OutputCategory
    {
        SyntaxErrors,
        Compiler,
        SourceControl
    }
}
