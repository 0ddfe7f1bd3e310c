namespace ArtOfTest.WebAii.Design.UI
{
    #region Pick and Edit Enums
    /// <summary>
    /// Contains content compare types for designing operators
    /// </summary>
    enum ContentCompareType
    {
        /// <summary>
        /// Partial and Exact compare literal text, while RegEx treats the expected value as a
        /// regular expression.
        /// </summary>
        Partial,
        Exact,
        RegEx
    }

    /// <summary>
    /// Contains attribute match type for designing operatos
    /// </summary>
    enum AttributeMatchType
    {
        Exact,
        Partial
    }

    #endregion

	/// <summary>
	/// Contains rule editor types
	/// </summary>
	enum RuleEditorsCreateMode
	{
		EditExisting,
		CreateNew,
		/// <summary>
		/// NotSet marks that the editor has not yet been given a create or edit mode.
		/// </summary>
		NotSet
	}

	/// <summary>
	/// Contains valiation error state
	/// </summary>
	enum ValidationErrorState
	{
		Error,
		Valid,
		/// <summary>
		/// Undetermined and NotSet are separate from Error and Valid, so code must not treat every
		/// value other than Error as valid.
		/// </summary>
		Undetermined,
		NotSet
	}
}
