namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    #region FileInputActionType enum


    /// <summary>
    /// Action types that can be performed on a FileInput
    /// </summary>
    public enum FileInputActionType
    {
        /// <summary>
        /// Deletes a file using the FileInput's provided method
        /// </summary>
        Delete,
        /// <summary>
        /// Adds a file
        /// </summary>
        Add,
        /// <summary>
        /// Removes a file
        /// </summary>
        Remove,
        /// <summary>
        /// Checks whether a file is present
        /// </summary>
        Check,
        /// <summary>
        /// Clears all added files
        /// </summary>
        Clear
    }


    #endregion


    #region UploadInputFileCountType enum


    /// <summary>
    /// Represents the options for retreiving the count of the files, 
    /// added/selected for upload via an upload control of an application(website)
    /// </summary>
    public enum UploadInputFileCountType
    {
        /// <summary>
        /// Gets the starting count of the controls(corresponds with the 
        /// NumberOfFilesPerControl property of the RadUploadInput control from the server. 
        /// Client applications do not support this type.
        /// </summary>
        Initial,
        /// <summary>
        /// The number of the files selected for upload via the particular control. 
        /// This count corresponds to the one on the server, regarding the ContentLength of the file.
        /// </summary>
        Current,
        /// <summary>
        /// this count corresponds to the one, set from the server (wherever this is supported)
        /// as a maximum number of files that can be submitted for upload
        /// </summary>
        Max

    }


    #endregion
}
