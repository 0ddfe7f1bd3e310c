namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A series drawn with a line: whether its stroke is set on the series itself (then a palette does not change it).
    /// </summary>
    internal interface IStrokedSeries
    {
        bool IsStrokeSetLocally { get; }
    }

    /// <summary>
    /// A series drawn with a filled area: whether its fill is set on the series itself (then a palette does not
    /// change it).
    /// </summary>
    internal interface IFilledSeries
    {
        bool IsFillSetLocally { get; }
    }
}
