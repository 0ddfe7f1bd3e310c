using System;

namespace Telerik.WebAii.Controls.Html
{
	#region AsyncUpload

	/// <summary>
	/// Specifies which upload module should be used. The module must be present on the server for this property to alter its
	/// default behavior. By default the RadAsyncUpload uses the Async upload module and uploads the files individually though ajax.
	/// </summary>
	public enum AsyncUploadModuleType
	{
        /// <summary>
        /// Gets a module type Silverlight
        /// </summary>
        Silverlight = 0,

        /// <summary>
        /// Gets a module type Flash
        /// </summary>
        Flash = 1,

        /// <summary>
        /// Gets a module type IFrame
        /// </summary>
        IFrame = 2,

        /// <summary>
        /// Gets a module type FileApi
        /// </summary>
        FileAPI = 3,    		
	}

	#endregion

	#region AutoCompleteBox

	/// <summary>
	/// Specifies the allowable input types for the System.Web.UI.WebControls.RadAutoCompleteBox class.
	/// One or more of the AutoCompleteBoxInputType members are used to specify the allowed types of input for an 
	/// System.Web.UI.WebControls.RadAutoCompleteBox control. The default setting is Text, which associates the input
	/// directly with the TextBoxBase.Text property.
	/// </summary>
	public enum AutoCompleteBoxInputType
	{
		/// <summary>
		/// Text indicates that RadAutoCompleteBox can contain arbitrary text as normal (text box) input.
		/// </summary>
		Text,

		/// <summary>
		/// Token indicates that the RadAutoCompleteBox can contain tokenized items.
		/// </summary>
		Token,
	}

	/// <summary>
	/// Specifies the allowable input types for the System.Web.UI.WebControls.RadAutoCompleteBox class.
	/// One or more of the AutoCompleteBoxSelectionMode members are used to define the selection capabilities for a
	/// System.Web.UI.WebControls.RadAutoCompleteBox control. The default setting is Single, which allows users to
	/// select at most one suggestion in the drop-down list.
	/// </summary>
	public enum AutoCompleteBoxSelectionMode
	{
		/// <summary>
		/// Single indicates that only one suggestion from the drop-down can be selected.
		/// </summary>
		Single,

		/// <summary>
		/// Multiple indicates that more than one suggestion from the drop-down can be selected.
		/// </summary>
		Multiple,
	}

	/// <summary>
	/// Specifies the behavior of the UI element (the drop-down) that contains the auto complete suggestions.
	/// </summary>
	public enum AutoCompleteDropDownPosition
	{
		/// <summary>
		/// <para>
		/// In the Automatic mode the drop-down window pops up immediately beneath the textbox. However when there is not
		/// enough space between the control and the bottom of the window, it is positioned at the top of the control.
		/// </para>
		/// <para>
		/// Note that in order for the popup to display the proper height without clashing with the browser window borders,
		/// you should specify a MaxDropDownHeight that suits your application.
		/// </para>
		/// </summary>
		Automatic,

		/// <summary>
		/// In the static mode the drop-down window pops up immediately beneath the textbox. However when there is not
		/// enough space between the control and the bottom of the window the drop-down will use scrollbars in order to
		/// display the full content.
		/// </summary>
		Static,
	}

	#endregion

}
