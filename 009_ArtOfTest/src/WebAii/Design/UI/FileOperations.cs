/*
 * Names the clipboard operations cut, copy and paste.
 */
namespace ArtOfTest.WebAii.Design.UI

{
    public enum FileOperations
    {
        Cut,
        Copy,
        Paste
    }
}
