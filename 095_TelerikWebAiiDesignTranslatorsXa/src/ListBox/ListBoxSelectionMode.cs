/*
 * Names two list box selection modes: by index or by text.
 */
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    public enum ListBoxSelectionMode
    { 
        [EnumMember]
        ByIndex,
        [EnumMember]
        ByText,
    }
}
