/*
 * Defines warning records that can be serialized: a base type that carries a message, and two
 * subtypes that add find-expression and image keys. Each type writes to JSON only through its
 * opt-in properties.
 */
using Newtonsoft.Json;
using System;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// OptIn means only members marked [JsonProperty] are serialized, so a new property needs that
    /// attribute to appear in the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    public class Warning
    {
        private string message;

        [JsonProperty]
        public string Message {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Returns the raw message, which stays null until Message is set.
        /// </summary>
        public override string ToString()
        {
            return this.message;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    public class FoundByImageWarning : Warning
    {
        private string findExpression;
        private string findExpressionKey;
        private string imageKey;

        [JsonProperty]
        public string FindExpressionKey {
            get { return findExpressionKey; }
            set { findExpressionKey = value; }
        }

        [JsonProperty]
        public string FindExpression {
            get { return findExpression; }
            set { findExpression = value; }
        }

        [JsonProperty]
        public string ImageKey {
            get { return imageKey; }
            set { imageKey = value; }
        }
    }

    /// <summary>
    /// Exposes the same three serialized properties as FoundByImageWarning, but keeps them in
    /// auto-property backing fields instead of explicit ones.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    public class FoundByFindExpressionWarning : Warning
    {
        [JsonProperty]
        public string FindExpressionKey { get; set; }

        [JsonProperty]
        public string FindExpression { get; set; }

        [JsonProperty]
        public string ImageKey { get; set; }
    }
}
