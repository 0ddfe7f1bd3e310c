/*
 * Names the four window title button actions, serialized under the contract name
 * RadWindowButtonClickActionType with each member written by its own name.
 */
using System;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    [Serializable]
    [DataContract(Name = "RadWindowButtonClickActionType")]
    public enum WindowButtonClickActionType
    {
        [EnumMember]
        Close,
        [EnumMember]
        Maximize,
        [EnumMember]
        Minimize,
        [EnumMember]
        Restore
    }
}
