/*
 * Element visibility stored as an int: visible at zero and collapsed at one.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI {
    [DataContractAttribute]
    public enum Visibility : int {
        [EnumMember]
        Visible = 0,
        [EnumMember]
        Collapsed = 1,
    }
}
