/*
 * Whether brush coordinates are absolute or relative to the bounding box.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum BrushMappingMode
    {
        [EnumMember]
        Absolute,
        [EnumMember]
        RelativeToBoundingBox,
    }
}
