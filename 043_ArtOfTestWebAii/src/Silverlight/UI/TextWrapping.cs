/*
 * Text wrapping, off at zero and on at one.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum TextWrapping {
        [EnumMember]
        NoWrap = 0,
        [EnumMember]
        Wrap = 1,
    }
}
