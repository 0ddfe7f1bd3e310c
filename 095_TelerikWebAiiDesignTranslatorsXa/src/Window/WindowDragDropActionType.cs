/*
 * Names the window drag actions, a move plus eight resize directions covering four edges and four
 * corners, serialized by member name under the RadWindowDragDropActionType contract.
 */
using System;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    [Serializable]
    [DataContract(Name = "RadWindowDragDropActionType")]
    public enum WindowDragDropActionType
    {
        [EnumMember]
        Move,
        [EnumMember]
        ResizeUp,
        [EnumMember]
        ResizeDown,
        [EnumMember]
        ResizeLeft,
        [EnumMember]
        ResizeRight,
        [EnumMember]
        ResizeUpLeft,
        [EnumMember]
        ResizeUpRight,
        [EnumMember]
        ResizeDownLeft,
        [EnumMember]
        ResizeDownRight
    }
}
