namespace Telerik.WebAii.Controls.Html.Design.PivotGrid
{
    /// <summary>
    /// The design-time generator that PivotGridConfigurationPanel names in its ControlGenerator attribute (no
    /// member of it is called here).
    /// </summary>
    public class PivotGridGenerator
    {
    }
}
