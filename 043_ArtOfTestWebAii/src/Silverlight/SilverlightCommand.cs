using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Client is expected to write and read values from client in an order
    /// which is implicitly understood by the server
    /// </summary>
    [DataContract]
    [KnownTypeAttribute(typeof(SilverlightCommandType))]
    [KnownTypeAttribute(typeof(AutomationReference))]
    [KnownTypeAttribute(typeof(AutomationProperty))]
    public class SilverlightCommand
    {
        #region Ctor

        /// <summary>
        /// Blank
        /// </summary>
        public SilverlightCommand(SilverlightCommandType type, IAutomationPeer peer)
        {
            Type = type;
            // A null peer sends no reference, which is how tree, hit-test and publish commands
            // address the app as a whole.
            Reference = peer == null ? null : peer.Reference;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Type of command to dispatch
        /// </summary>
        [DataMember]
        public SilverlightCommandType Type { get; set; }

        /// <summary>
        /// Peer Reference
        /// </summary>
        [DataMember]
        public AutomationReference Reference { get; set; }

        /// <summary>
        /// Second Peer Reference (used in GetRectangle)
        /// </summary>
        [DataMember]
        public AutomationReference Reference2 { get; set; }

        /// <summary>
        /// Property to use in GET/SET
        /// </summary>
        [DataMember]
        public AutomationProperty Property { get; set; }

        /// <summary>
        /// Method to invoke (Methods to perform actions such as clicking a button)
        /// </summary>
        [DataMember]
        public AutomationMethod Method { get; set; }

        /// <summary>
        /// Value of the Property
        /// </summary>
        [DataMember]
        public string Value { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Serialize this command as string
        /// </summary>
        /// <returns></returns>
        public string AsString()
        {
            // Field names and types form the wire format the injected helper reads, so renaming a
            // DataMember changes the protocol.
            return ObjectSerializer.Serialize(GetType(), this);
        }

        /// <summary>
        /// Parses a string and returns a command
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static SilverlightCommand FromString(string s)
        {
            return (SilverlightCommand)ObjectSerializer.Deserialize(typeof(SilverlightCommand), s);
        }

        #endregion
    }
}
