/*
 * How content stretches to fill its space, with explicit values from zero for none to three for
 * uniform-to-fill.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum Stretch {
        [EnumMember]
        None = 0,
        [EnumMember]
        Fill = 1,
        [EnumMember]
        Uniform = 2,
        [EnumMember]
        UniformToFill = 3,
    }
}
