using ArtOfTest.Common.Design.CodeGeneration;
using System;


namespace ArtOfTest.WebAii.Design.UI
{
    internal static class ElementNameValidator
    {
        #region Members

        internal const string EMPTY_NAME_ERROR         = "The element name can not be empty.";
        internal const string INVALID_CHARACTER_ERROR  = "Special characters cannot be used in element's friendly name.";
        #endregion

        #region Properties
        
        internal static string Error { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// On success, Error is left empty. On failure, it holds the message for why the name was
        /// rejected.
        /// </summary>
        internal static bool IsValidName(string value)
        {
            Error = string.Empty;

            if(string.IsNullOrWhiteSpace(value))
            {
                Error = EMPTY_NAME_ERROR;
                return false;
            }

            string converted = CodeGenerator.GetValidVariableName(value);
            // A length change means the generator replaced or dropped characters. The value is
            // trimmed so that surrounding spaces alone do not count as a difference.
            if(converted.Length != value.Trim().Length)
            {
                //Converted name adds "_" in cases where the variable
                //does not start with the @ sign and when the first character
                //is a number. Check for these cases in order to allow names
                // such as "23$ Days" or "@$Sales"
                if(converted.StartsWith("_") && converted.Length == value.Length + 1)
                {
                    return true;
                }

                Error = INVALID_CHARACTER_ERROR;
                return false;
            }
            return true;
        }

        #endregion
    }
}
