/*
 * Data grid selection mode, extended or single, with each value a data contract member.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    [DataContractAttribute]
    public enum DataGridSelectionMode
    {
        [EnumMember]
        Extended,
        [EnumMember]
        Single
    }
}
