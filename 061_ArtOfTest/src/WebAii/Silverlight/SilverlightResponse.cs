/*
 * Reply to a command, round-tripped through JSON like SilverlightCommand: a status, error text,
 * output text and a flag for a changed tree. The constructor sets Status to OK, but
 * deserialization does not run it, so a deserialized status is whatever the JSON carries.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public class SilverlightResponse
    {
        [DataMember]
        public ResponseStatus Status;
        [DataMember]
        public string Error;
        [DataMember]
        public string Out;
        [DataMember]
        public bool TreeChanged;

        public SilverlightResponse()
        {
            Status = ResponseStatus.OK;
        }

        public string AsString()
        {
            return ObjectSerializer.Serialize(this.GetType(), this);
        }

        public static SilverlightResponse FromString(string s)
        {
            return (SilverlightResponse)ObjectSerializer.Deserialize(typeof(SilverlightResponse), s);
        }
    }
}
