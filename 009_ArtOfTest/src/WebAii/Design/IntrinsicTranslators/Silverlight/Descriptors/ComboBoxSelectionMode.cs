using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Choose a combo box item by position or by its text.
    /// </summary>
    public enum ComboBoxSelectionMode
    {
        [EnumMember]
        ByIndex = 0,

        [EnumMember]
        ByText = 1,

        /// <summary>
        /// The item clicked with the mouse, as the RadComboBox item translator records it.
        /// </summary>
        [EnumMember]
        ByMouse = 2
    }
}
