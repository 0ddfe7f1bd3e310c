/*
 * How a data grid length is measured: automatic, pixels, sized to the cells, sized to the header,
 * or a star share.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum DataGridLengthUnitType
    {
        [EnumMember]
        Auto,
        [EnumMember]
        Pixel,
        [EnumMember]
        SizeToCells,
        [EnumMember]
        SizeToHeader,
        [EnumMember]
        Star
    }
}
