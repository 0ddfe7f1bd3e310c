/*
 * Which data grid lines show: none, horizontal, vertical, or all, with each value serialized by
 * name.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum DataGridGridLinesVisibility
    {
        [EnumMember]
        None,
        [EnumMember]
        Horizontal,
        [EnumMember]
        Vertical,
        [EnumMember]
        All
    }
}
