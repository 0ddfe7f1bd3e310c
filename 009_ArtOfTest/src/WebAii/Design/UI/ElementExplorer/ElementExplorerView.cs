/*
 * Selects whether the element explorer shows all pages or only the current page.
 */
namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    internal enum ElementExplorerView
    {
        AllPages,
        CurrentPage
    }
}
