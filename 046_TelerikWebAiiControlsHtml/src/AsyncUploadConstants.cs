namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Async upload constants
	/// </summary>
	public static class AsyncUploadConstants
	{
    	/// <summary>
    	/// Gets the webAii Async upload key
    	/// </summary>
    	public const string KeyAsyncUpload = "RadAsyncUpload";

    	/// <summary>
    	/// Rad Async upload css class
    	/// </summary>
    	public const string CssRadAsyncUpload = "RadAsyncUpload RadUpload";

    	/// <summary>
    	/// Silverlight object css class
    	/// </summary>
    	public const string CssSilverlightObject = "ruObject";

    	/// <summary>
    	/// File input css class
    	/// </summary>
    	public const string CssFileInput = "ruFileInput";

    	/// <summary>
    	/// List container css class
    	/// </summary>
    	public const string CssListContainer = "ruInputs";

    	/// <summary>
    	/// Progress css class
    	/// </summary>
    	public const string CssProgress = "RadUploadProgressArea";

    	/// <summary>
    	/// Hidden progress css class
    	/// </summary>
    	public const string CssProgressHidden = "RadUploadProgressAreaHidden";

    	/// <summary>
    	/// Upload progress css class
    	/// </summary>
    	public const string CssUploadProgress = "ruUploadProgress";

    	/// <summary>
    	/// Upload Success css class
    	/// </summary>
    	public const string CssUploadSuccess = "ruUploadSuccess";

		/// <summary>
		/// Css class used when the file is uploaded successfully
		/// </summary>
		public const string CssUploadSucceeded = "rcuLISucceeded";

    	/// <summary>
        /// File progress wrapper css class
    	/// </summary>
    	public const string CssFileProgressWrap = "ruFileProgressWrap";

    	/// <summary>
        /// File progress css class
    	/// </summary>
    	public const string CssFileProgress = "ruFileProgress";

    	/// <summary>
        /// Progress complete css class state
    	/// </summary>
    	public const string CssProgressComplete = "ruProgressComplete";

    	/// <summary>
        /// Progress started css class state
    	/// </summary>
    	public const string CssProgressStarted = "ruProgressStarted";

    	/// <summary>
        /// Select button css class
    	/// </summary>
    	public const string CssSelectButton = "ruButton ruBrowse";

    	/// <summary>
        /// Clear button css class
    	/// </summary>
    	public const string CssClearButton = "ruButton ruClear";

    	/// <summary>
        /// Remove button css class
    	/// </summary>
    	public const string CssRemoveButton = "ruButton ruRemove";

    	/// <summary>
        /// File wrapper css class
    	/// </summary>
    	public const string CssFileWrap = "ruFileWrap";
	}
}
