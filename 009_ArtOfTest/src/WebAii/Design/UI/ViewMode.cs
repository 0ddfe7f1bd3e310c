/*
 * Two view modes: hierarchical or by tag name.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public enum ViewMode
    {
        Hierarchal,
        TagName
    }
}
