namespace Telerik.Windows.Controls.HeatMap
{
    /// <summary>
    /// The side of the heat map its column labels are shown on.
    /// </summary>
    public enum HeatMapColumnLabelsPanelPosition
    {
        Top,
        Bottom
    }
}
