/*
 * Calendar display granularity: month, year or decade, each a data contract member.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum CalendarMode
    {
        [EnumMember]
        Month,
        [EnumMember]
        Year,
        [EnumMember]
        Decade,
    }
}
