/*
 * Pager button layouts that combine first/last, previous/next and numeric buttons in six
 * combinations, each a data contract member serialized by name.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum PagerDisplayMode
    {
        [EnumMember]
        FirstLastNumeric,
        [EnumMember]
        FirstLastPreviousNext,
        [EnumMember]
        FirstLastPreviousNextNumeric,
        [EnumMember]
        Numeric,
        [EnumMember]
        PreviousNext,
        [EnumMember]
        PreviousNextNumeric,
    }
}
