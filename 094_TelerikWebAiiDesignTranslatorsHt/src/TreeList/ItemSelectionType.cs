/*
 * Declares three tree list item selection kinds, Single through HeaderCheckBox, valued 0 to 2.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum ItemSelectionType
    {
        Single,
        SingleCheckBox,
        HeaderCheckBox
    }
}
