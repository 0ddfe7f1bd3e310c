/*
 * Line end cap shapes with explicit values from zero to three: flat, square, round and triangle.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum PenLineCap {
        [EnumMember]
        Flat = 0,
        [EnumMember]
        Square = 1,
        [EnumMember]
        Round = 2,
        [EnumMember]
        Triangle = 3
    }
}
