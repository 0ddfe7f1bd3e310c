/*
 * Kinds of item that can be opened: a test file, a code file or an element.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public enum OpenItemType
    {
        TestFile,
        CodeFile,
        Element
    }
}
