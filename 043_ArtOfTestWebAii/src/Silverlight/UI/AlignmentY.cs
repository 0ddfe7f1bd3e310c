/*
 * Vertical alignment choices, top, center or bottom, serialized by member name through data
 * contracts.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum AlignmentY
    {
        [EnumMember]
        Top,
        [EnumMember]
        Center,
        [EnumMember]
        Bottom
    }
}
