/*
 * Layout direction, vertical at zero and horizontal at one, serialized by member name.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum Orientation
    {         
        [EnumMember]
        Vertical,      
        [EnumMember]
        Horizontal
    }
}
