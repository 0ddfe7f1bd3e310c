/*
 * Data contract carrying one serialized string-to-string dictionary, ReleaseDialogMatchAssemblies.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.DialogMatchUpdate
{
    [DataContract]
    public class DialogMatchManifest
    {
        [DataMember]
        public Dictionary<string, string> ReleaseDialogMatchAssemblies;
    }
}
