using System;
using System.Runtime.Serialization;



namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// Contains information about javascript console error, including the error message and number of occurances.
    /// </summary>
    [Serializable]
    [DataContract]
    public class JavascriptConsoleError
    {
        /// <summary>
        /// Constructs a JavascriptConsoleError object which contains error message and number of error occurances.
        /// </summary>
        /// <param name="errorContent">Error messsage</param>
        /// <param name="numberOfOccurrences">How many time the error has occurred.</param>
        public JavascriptConsoleError(string errorContent, int numberOfOccurrences)
        {
            // The values are stored as given, with no check for a null message or a negative
            // count.
            ErrorContent = errorContent;
            NumberOfOccurences = numberOfOccurrences;
        }

        /// <summary>
        /// Javascript Error Message
        /// </summary>
        [DataMember]
        public string ErrorContent
        {
            get;
            // Private setters keep the object read-only for callers, while data-contract
            // serialization can still populate the members.
            private set;
        }

        /// <summary>
        /// Number of occurrences of the javascript error.
        /// </summary>
        [DataMember]
        public int NumberOfOccurences
        {
            get;
            private set;
        }

        /// <summary>
        /// Overridden string function which returns formatted string containing error message and occurences.
        /// </summary>
        public override string ToString()
        {
            // With a count of 3 and message "x is undefined" this gives "3 error(s): x is
            // undefined".
            return string.Format("{0} error(s): {1}", NumberOfOccurences, ErrorContent);
        }
    }
}
