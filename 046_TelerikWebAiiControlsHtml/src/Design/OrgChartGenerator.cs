namespace Telerik.WebAii.Controls.Html.Design.OrgChart
{
    /// <summary>
    /// The design-time generator that RadOrgChart names in its ControlGenerator attribute (no
    /// member of it is called here).
    /// </summary>
    public class OrgChartGenerator
    {
    }
}
