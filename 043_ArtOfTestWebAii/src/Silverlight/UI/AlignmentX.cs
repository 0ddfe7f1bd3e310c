/*
 * Horizontal alignment choices, left, center or right, serialized by member name through data
 * contracts.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum AlignmentX
    {
        [EnumMember]
        Left,
        [EnumMember]
        Center,
        [EnumMember]
        Right
    }
}
