/*
 * Four expand directions, Down 0, Up 1, Left 2 and Right 3, serialized by data contract under
 * their own member names.
 */
using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml
{
    [DataContract]
    public enum ExpandDirection
    {
        [EnumMember]
        Down,

        [EnumMember]
        Up,

        [EnumMember]
        Left,

        [EnumMember]
        Right
    }
}
