namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// AutoCompleteBox constants
	/// </summary>
	public static class AutoCompleteBoxConstants
	{
		/// <summary>
		/// The WebAii key that identifies RadAutoCompleteBox.
		/// </summary>
		public const string AutoCompleteBox = "RadAutoCompleteBox";

		/// <summary>
		/// WebAii key for the DropDown part of the RadAutoCompleteBox.
		/// </summary>
		public const string AutoCompleteBoxDropDown = "RadAutoCompleteBoxDropDown";

		/// <summary>
		/// WebAii key for the DropDownItem part of the RadAutoCompleteBox.
		/// </summary>
		public const string AutoCompleteBoxDropDownItem = "RadAutoCompleteBoxDropDownItem";

		/// <summary>
		/// The html client ID for the input element rendered in the client side object. It can be used to retrieve the 
		/// input element inside the aurocompletebox through the FindById method of WebAii.
		/// </summary>
		public const string IdAutoCompleteInput = "_Input";

		/// <summary>
		/// RadAutoCompleteBox CSS class.
		/// </summary>
		public const string CssAutoCompleteBox = "RadAutoCompleteBox RadAutoCompleteBox";

		/// <summary>
		/// RadAutoCompleteBox popup CSS class.
		/// </summary>
		public const string CssAutoCompleteBoxPopup = "RadAutoCompleteBoxPopup RadAutoCompleteBoxPopup";

		/// <summary>
		/// Applied to the RadAutoCompleteBox popup with AnimationType.Slide only.
		/// </summary>
		public const string CssAutoCompleteBoxPopupSlide = "racSlide";

		/// <summary>
		/// Applied to the input rendered in the RadAutoCompleteBox with Text input type.
		/// </summary>
		public const string CssAutoCompleteBoxInput = "racInput";

		/// <summary>
		/// RadAutoCompleteBox popup UL CSS class.
		/// </summary>
		public const string CssAutoCompleteBoxPopupList = "racList";

		/// <summary>
		/// RadAutoCompleteBox popup LI item CSS class.
		/// </summary>
		public const string CssAutoCompleteBoxPopupListItem = "racItem";

		/// <summary>
		/// RadAutoCompleteBox token list CSS class.
		/// </summary>
		public const string CssAutoCompleteBoxTokenList = "racTokenList";

		/// <summary>
		/// RadAutoCompleteBox selected token CSS class.
		/// </summary>
		public const string CssAutoCompleteBoxTokenSelected = "racTokenSelected";

		/// <summary>
		/// RadAutoCompleteBox RemoveToken hyperlink CSS class.
		/// </summary>
		public const string CssAutoCompleteBoxRemoveTokenLink = "racRemoveTokenLink";
	}
}
