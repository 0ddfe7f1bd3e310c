/*
 * Text alignment with explicit values. Center, not left, is zero, so center is the default value.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum TextAlignment {
        [EnumMember]
        Center = 0,
        [EnumMember]
        Left = 1,
        [EnumMember]
        Right = 2,
        [EnumMember]
        Justify = 3,
    }
}
