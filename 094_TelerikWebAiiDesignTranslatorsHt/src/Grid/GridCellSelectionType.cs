/*
 * Declares two grid cell selection kinds, Single (0) and Column (1).
 */
using System;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GridCellSelectionType
    {
        Single,
        Column
    }
}
