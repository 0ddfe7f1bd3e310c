using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// Contains a collection of information about javascript console error,
    /// including the error message and number of occurrences.
    /// </summary>
    [Serializable]
    [DataContract]
    public class JavascriptConsoleErrorsCollection
    {
        /// <summary>
        /// List of errors.
        /// </summary>
        [DataMember]
        public  List<JavascriptConsoleError> Errors { get; set; }
    }
}
