namespace DistributionValidator
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Stores specific error item's data.
    /// </summary>
    public class ErrorItem : IComparable<ErrorItem>
    {
        #region Constants

        /// <summary>
        /// Error item string format when error type is 'None'.
        /// i.e. "! Folder\error.file"
        /// </summary>
        private const string ShortErrorFormatString = "{0} {1}";

        /// <summary>
        /// Error item string format when there is an error type.
        /// i.e. "! Folder\error.file (CopyrightError. Expected: <"expected">, Actual: <"actual">)"
        /// </summary>
        private const string FullErrorFormatString = "{0} {1} ({2}. {3})";

        #endregion

        #region Properties

        /// <summary>
        /// Gets error item's path.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Gets error item's type (file or directory).
        /// </summary>
        public ItemType ItemType { get; private set; }

        /// <summary>
        /// Gets error item's diffence type (None, Added, Removed).
        /// </summary>
        public DiffType DiffType { get; private set; }

        /// <summary>
        /// Gets error item's error type (None, CopyrightError, CompanyNameError, LicenseError, NoXamlError, VersionError).
        /// </summary>
        public ErrorType ErrorType { get; private set; }

        /// <summary>
        /// Gets error item's error string made up of expected and actual values.
        /// Is empty if error type is 'None'.
        /// </summary>
        public string ErrorString { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes object.
        /// </summary>
        /// <param name="path">File or directory relative path.</param>
        /// <param name="itemType">Error item's type (file or directory).</param>
        /// <param name="diffType">Error item's diffence type (None, Added, Removed).</param>
        /// <param name="errorType">Error item's error type (None, CopyrightError, CompanyNameError, LicenseError, NoXamlError, VersionError).</param>
        /// <param name="errorString">Error item's error string made up of expected and actual values.</param>
        public ErrorItem(string path, ItemType itemType, DiffType diffType, ErrorType errorType, string errorString)
        {
            this.Path = path;
            this.ItemType = itemType;
            this.DiffType = diffType;
            this.ErrorType = errorType;
            this.ErrorString = errorString;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets string representation of error item.
        /// </summary>
        /// <returns>String that conforms to:
        /// Path format when error type is 'None'.
        /// i.e. "! Folder\error.file"
        /// Or Path, Error type and Error string format when there is error type.
        /// i.e. "! Folder\error.file (CopyrightError. Expected: <"expected">, Actual: <"actual">)"</returns>
        public override string ToString()
        {
            // Added and Removed items are always created with ErrorType.None, so they print in the
            // short form without an error string.
            if (this.ErrorType == ErrorType.None)
            {
                return string.Format(ShortErrorFormatString, Helpers.GetDiffTypeCharacter(this.DiffType), this.Path);
            }

            return string.Format(FullErrorFormatString, Helpers.GetDiffTypeCharacter(this.DiffType), this.Path, this.ErrorType, this.ErrorString);
        }

        /// <summary>
        /// Compares two obejcts.
        /// </summary>
        /// <param name="other">Object to compare to.</param>
        /// <returns>Zero flag denoting equality, if objects are equal. Negative flag denoting less than, if this object is less than "other". Positive flag denoting greater than, if this object is greater than "other". </returns>
        public int CompareTo(ErrorItem other)
        {
            // DiffType is compared first, so sorted error lists group all items of one difference
            // kind together before ordering by path.
            if (this.DiffType != other.DiffType)
	        {
                return this.DiffType.CompareTo(other.DiffType);
	        }

            // Path comparison uses the culture-sensitive string CompareTo, so the order of paths
            // follows the current culture rather than ordinal code points.
            if (this.Path != other.Path)
            {
                return this.Path.CompareTo(other.Path);
            }

            // Items with the same diff type and path are ordered by error type, so several errors
            // on one file stay together in enum order.
            return this.ErrorType.CompareTo(other.ErrorType);
        }

        #endregion
    }
}
