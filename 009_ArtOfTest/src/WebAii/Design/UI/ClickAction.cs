/*
 * Chooses whether a click keeps an existing selection or overrides it.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public enum ClickAction
    {
        KeepSelectionIfItemSelected,
        OverrideSelection
    }
}
