/*
 * Which data grid headers show: none, column, row, or all, with each value serialized by name.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum DataGridHeadersVisibility
    {
        [EnumMember]
        None,
        [EnumMember]    
        Column,
        [EnumMember]
        Row,
        [EnumMember]
        All      
    } 
}
