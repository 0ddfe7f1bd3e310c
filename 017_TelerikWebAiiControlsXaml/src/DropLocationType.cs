/*
 * Five drop locations, Top 0 through Inside 4, each marked EnumMember for data contract
 * serialization.
 */
using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml
{
    public enum DropLocationType
    {
        [EnumMember]
          Top,
        [EnumMember]
          Bottom,
        [EnumMember]
          Left,
        [EnumMember]
          Right,
        [EnumMember]
        Inside
    }
}
