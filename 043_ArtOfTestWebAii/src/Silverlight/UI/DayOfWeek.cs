/*
 * Weekdays from Sunday at zero to Saturday at six. Inside this namespace this type's name wins
 * over the imported System.DayOfWeek.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum DayOfWeek
    {
        [EnumMember]
        Sunday,
        [EnumMember]
        Monday,
        [EnumMember]
        Tuesday,
        [EnumMember]
        Wednesday,
        [EnumMember]
        Thursday,
        [EnumMember]
        Friday,
        [EnumMember]
        Saturday,
    }
}
