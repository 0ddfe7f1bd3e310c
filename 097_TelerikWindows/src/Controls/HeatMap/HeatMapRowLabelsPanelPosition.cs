namespace Telerik.Windows.Controls.HeatMap
{
    /// <summary>
    /// The side of the heat map its row labels are shown on.
    /// </summary>
    public enum HeatMapRowLabelsPanelPosition
    {
        Left,
        Right
    }
}
