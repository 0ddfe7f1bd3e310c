namespace Telerik.Windows.Controls.OutlookBar
{
    /// <summary>
    /// The side of the outlook bar on which its resize handle stands.
    /// </summary>
    public enum ResizerAlignment
    {
        Left,
        Right
    }
}
