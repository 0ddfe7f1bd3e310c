/*
 * Three size states, Small 0 to Large 2, marked Serializable and written by data contract under
 * the name FluidContentControlState.
 */
using System;

using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml
{
    [DataContract(Name = "FluidContentControlState")]
    [Serializable()]
    public enum FluidContentControlState
    {
        [EnumMember]
        Small,

        [EnumMember]
        Normal,
        
        [EnumMember]
        Large
    }
}
