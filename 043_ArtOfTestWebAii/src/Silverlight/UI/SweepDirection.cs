/*
 * Arc sweep direction, counterclockwise at zero and clockwise at one.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum SweepDirection
    {
        [EnumMember]
        Counterclockwise,
        [EnumMember]
        Clockwise,
    }
}
