/*
 * Lists toggle button states as a data contract; Indeterminate is zero, the enum's default value.
 */
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// Enums help set ToggleButtonState
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
    public enum ToggleButtonState
    {
        [EnumMember]
        Indeterminate = 0,

        [EnumMember]
        Checked = 1,

        [EnumMember]
        Unchecked = 2
    }
}
