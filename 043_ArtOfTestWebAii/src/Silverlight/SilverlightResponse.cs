using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Represents a response from the server we can later convert to a compatible type
    /// </summary>
    [DataContract]
    public class SilverlightResponse
    {
        /// <summary>
        /// Status of the response
        /// </summary>
        [DataMember]
        public ResponseStatus Status;

        /// <summary>
        /// Stores error details
        /// </summary>
        [DataMember]
        public string Error;

        /// <summary>
        /// Stores the actual data response
        /// </summary>
        [DataMember]
        public string Out;

        /// <summary>
        /// Was the tree rebuilt because it changed?
        /// </summary>
        [DataMember]
        public bool TreeChanged;

        /// <summary>
        /// Ctor
        /// </summary>
        public SilverlightResponse()
        {
            // A response defaults to OK until the helper sets another status.
            Status = ResponseStatus.OK;
        }

        /// <summary>
        /// As string
        /// </summary>
        /// <returns></returns>
        public string AsString()
        {
            return ObjectSerializer.Serialize(GetType(), this);
        }

        /// <summary>
        /// Convert string to response
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static SilverlightResponse FromString(string s)
        {
            return (SilverlightResponse)ObjectSerializer.Deserialize(typeof(SilverlightResponse), s);
        }
    }
}
