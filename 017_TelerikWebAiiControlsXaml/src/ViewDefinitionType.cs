/*
 * Holds the same four views as SchedulerViewType in the same order, but is serialized under its
 * own type name.
 */
using System;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml
{
    [Serializable]
    [DataContract(Name="ViewDefinitionType")]
    public enum ViewDefinitionType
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
