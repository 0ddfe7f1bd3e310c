/*
 * Holds the version manifest that is stored as JSON: the public and internal version strings and
 * the installer object keys for each channel. Release reads it to choose a version and a download
 * key, and there both version fields must parse as System.Version. ToString puts each field on its
 * own line for display.
 */
using System.Runtime.Serialization;

namespace Telerik.TestStudio.Aws.ObjectModel
{
    /// <summary>
    /// Json.NET follows DataContract, so only DataMember properties are serialized, and any new
    /// field needs the attribute to reach the stored JSON.
    /// </summary>
    [DataContract]
    public class Manifest
    {
        [DataMember]
        public string Release { get; set; }

        [DataMember]
        public string ReleaseVersion { get; set; }

        [DataMember]
        public string InternalReleaseVersion { get; set; }

        [DataMember]
        public string OfficialChannelKey { get; set; }

        [DataMember]
        public string OfficialDevEditionChannelKey { get; set; }

        [DataMember]
        public string InternalBuildChannelKey { get; set; }

        [DataMember]
        public string InternalBuildDevEditionChannelKey { get; set; }

        public override string ToString()
        {
            return $"Release: {this.Release}\nReleaseVersion: {this.ReleaseVersion}\nInternalReleaseVersion: {this.InternalReleaseVersion}\nOfficialChannelKey: {this.OfficialChannelKey}\nOfficialDevEditionChannelKey: {this.OfficialDevEditionChannelKey}\nInternalBuildChannelKey: {this.InternalBuildChannelKey}\nInternalBuildDevEditionChannelKey: {this.InternalBuildDevEditionChannelKey}";
        }
    }
}
