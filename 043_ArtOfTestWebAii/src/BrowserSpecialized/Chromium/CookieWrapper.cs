using System;
using System.Net;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.BrowserSpecialized.Chromium
{
    /// <summary>
    /// A cookie in the shape the DevTools protocol takes it (name, value, domain, path, expires
    /// in seconds since 1970, secure, httpOnly), serialized as the data of a cookie command.
    /// </summary>
    [DataContract]
    internal class CookieWrapper
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public CookieWrapper(Cookie cookie)
        {
            this.Name = cookie.Name;
            this.Value = cookie.Value;
            this.Domain = cookie.Domain;
            this.Path = cookie.Path;
            this.Secure = cookie.Secure;
            this.HttpOnly = cookie.HttpOnly;
            // A cookie without expiry (DateTime.MinValue) is a session cookie, sent as -1.
            this.Expires = cookie.Expires == DateTime.MinValue ? -1 : (cookie.Expires.ToUniversalTime() - Epoch).TotalSeconds;
        }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }

        [DataMember(Name = "domain")]
        public string Domain { get; set; }

        [DataMember(Name = "path")]
        public string Path { get; set; }

        [DataMember(Name = "expires")]
        public double Expires { get; set; }

        [DataMember(Name = "secure")]
        public bool Secure { get; set; }

        [DataMember(Name = "httpOnly")]
        public bool HttpOnly { get; set; }
    }
}
