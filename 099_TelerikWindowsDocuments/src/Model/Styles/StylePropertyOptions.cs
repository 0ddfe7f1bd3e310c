using System;

namespace Telerik.Windows.Documents.Model.Styles
{
    [Flags]
    public enum StylePropertyOptions
    {
        None = 0,
        AffectsMeasure = 1,
        AffectsArrange = 2,
        AffectsLayout = AffectsMeasure | AffectsArrange
    }
}
