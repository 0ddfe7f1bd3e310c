/*
 * Lists four scheduler views, valued 0 to 3 in order. Serialized data contracts name the type
 * RadSchedulerViewType rather than its C# name.
 */
using System;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    [Serializable]
    [DataContract(Name = "RadSchedulerViewType")]
    public enum SchedulerViewType
    {
        [EnumMember]
        Day,
        [EnumMember]
        Week,
        [EnumMember]
        Month,
        [EnumMember]
        Timeline
    }
}
