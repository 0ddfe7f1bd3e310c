/*
 * Holds the element name strings for a panel bar item's header row, header presenter and items
 * container.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    #region Using


    #endregion // Using

    public static class PanelBarElementNames
    {
        public const string ItemHeaderRowName = "HeaderRow";
        public const string ItemHeaderContentPresenterName = "Header";
        public const string ItemsContainerName = "ItemsContainer";
    }
}
