/*
 * Data contract holding outgoing mail settings (server address and port, login name and password,
 * message subject and the SSL flag), all as virtual properties that subclasses can override.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    [DataContract]
    public class SmtpSettings
    {
        [DataMember]
        public virtual System.Guid Id { get; set; }

        [DataMember]
        public virtual string Address { get; set; }

        [DataMember]
        public virtual int Port { get; set; }

        [DataMember]
        public virtual string Username { get; set; }

        [DataMember]
        public virtual string Password { get; set; }

        [DataMember]
        public virtual string Subject { get; set; }

        /// <summary>
        /// DataMember is not required to support backward compatibility
        /// </summary>
        [DataMember(IsRequired = false)]
        public virtual bool UseSsl { get; set; }
    }
}
