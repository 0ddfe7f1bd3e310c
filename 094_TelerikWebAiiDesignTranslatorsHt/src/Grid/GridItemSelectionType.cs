/*
 * Declares three grid item selection kinds, Single through HeaderCheckBox, valued 0 to 2.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GridItemSelectionType
    {
        Single,
        SingleCheckBox,
        HeaderCheckBox
    }
}
