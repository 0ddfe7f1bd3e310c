namespace Telerik.WebAii.Controls.Html.Design.PanelBar
{
    /// <summary>
    /// The design-time generator that RadPanelBar names in its ControlGenerator attribute (no
    /// member of it is called here).
    /// </summary>
    public class PanelBarGenerator
    {
    }
}
