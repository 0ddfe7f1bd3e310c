/*
 * Message describing one automation command, turned into JSON by AsString and rebuilt by
 * FromString. It holds a command type, up to two object references, and an optional property,
 * method and string value. The constructor copies only the peer's reference, or null when there is
 * no peer, and the other members are set afterwards as the command needs.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    [KnownType(typeof(SilverlightCommandType))]
    [KnownType(typeof(AutomationReference))]
    [KnownType(typeof(AutomationProperty))]
    public class SilverlightCommand
    {
        public SilverlightCommand(SilverlightCommandType type, IAutomationPeer peer)
        {
            this.Type = type;
            this.Reference = peer == null ? null : peer.Reference;
        }

        [DataMember]
        public SilverlightCommandType Type { get; set; }
        [DataMember]
        public AutomationReference Reference { get; set; }
        [DataMember]
        public AutomationReference Reference2 { get; set; }
        [DataMember]
        public AutomationProperty Property { get; set; }
        [DataMember]
        public AutomationMethod Method { get; set; }
        [DataMember]
        public string Value { get; set; }

        public string AsString()
        {
            return ObjectSerializer.Serialize(this.GetType(), this);
        }

        public static SilverlightCommand FromString(string s)
        {
            return (SilverlightCommand)ObjectSerializer.Deserialize(typeof(SilverlightCommand), s);
        }
    }
}
