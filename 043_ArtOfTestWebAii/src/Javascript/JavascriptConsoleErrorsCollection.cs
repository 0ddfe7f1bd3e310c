using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;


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

        /// <summary>
        /// Reads a browser's answer to the JSConsoleErrors request: the interceptor's map of
        /// message to count ({"x is undefined": 2}) or a list of error records with a message
        /// ([{"message": "x is undefined", ...}]), whose repeats are counted. Empty or missing
        /// answers give no errors.
        /// </summary>
        internal static JavascriptConsoleErrorsCollection FromJson(string json)
        {
            List<JavascriptConsoleError> errors = new List<JavascriptConsoleError>();
            JToken answer = string.IsNullOrEmpty(json) ? null : JToken.Parse(json);
            if (answer is JObject)
            {
                foreach (JProperty error in ((JObject)answer).Properties())
                {
                    errors.Add(new JavascriptConsoleError(error.Name, (int)error.Value));
                }
            }
            else if (answer is JArray)
            {
                foreach (IGrouping<string, JToken> error in answer.GroupBy(e => e.Type == JTokenType.Object ? (string)e["message"] : e.ToString()))
                {
                    errors.Add(new JavascriptConsoleError(error.Key, error.Count()));
                }
            }
            return new JavascriptConsoleErrorsCollection { Errors = errors };
        }
    }
}
