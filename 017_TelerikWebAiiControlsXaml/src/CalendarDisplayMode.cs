/*
 * Four calendar display levels, Month 0 through Century 3; data contract serialization writes the
 * name RadCalendarDisplayMode rather than the C# type name.
 */
using System;

using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml
{
    [DataContract(Name = "RadCalendarDisplayMode")]
    [Serializable()]
    public enum CalendarDisplayMode
    {
        [EnumMember]
        Month,

        [EnumMember]
        Year,

        [EnumMember]
        Decade,

        [EnumMember]
        Century
    }
}
