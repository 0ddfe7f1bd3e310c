/*
 * Filter modes for auto-complete matching: starts-with, contains and equals, each in plain and
 * ordinal forms and in case-insensitive and case-sensitive forms, plus none and custom. Every
 * value is an EnumMember, so data contract serialization writes its name, not its number.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum AutoCompleteFilterMode
    {
        [EnumMember]
        None,
        [EnumMember]
        StartsWith,
        [EnumMember]
        StartsWithCaseSensitive,
        [EnumMember]
        StartsWithOrdinal,
        [EnumMember]
        StartsWithOrdinalCaseSensitive,
        [EnumMember]
        Contains,
        [EnumMember]
        ContainsCaseSensitive,
        [EnumMember]
        ContainsOrdinal,
        [EnumMember]
        ContainsOrdinalCaseSensitive,
        [EnumMember]
        Equals,
        [EnumMember]
        EqualsCaseSensitive,
        [EnumMember]
        EqualsOrdinal,
        [EnumMember]
        EqualsOrdinalCaseSensitive,
        [EnumMember]
        Custom,
    }
}
