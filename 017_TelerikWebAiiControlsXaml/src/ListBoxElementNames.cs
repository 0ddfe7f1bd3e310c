/*
 * Holds the name strings for a list box scroll viewer and content presenter as constants.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports


	#endregion

    public static class ListBoxElementNames
    {
        public const string ListBoxScrollViewerElementName = "PART_ScrollViewer";
        public const string ListBoxContentPresenterElementName = "contentPresenter";
    }
}
