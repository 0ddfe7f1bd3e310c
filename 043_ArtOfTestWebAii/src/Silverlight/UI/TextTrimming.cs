/*
 * Text trimming, either none at zero or word ellipsis at one.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum TextTrimming {
        [EnumMember]
        None = 0,
        [EnumMember]
        WordEllipsis = 1,
    }
}
