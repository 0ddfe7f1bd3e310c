namespace Telerik.Windows.Controls.RibbonView
{
    /// <summary>
    /// A ribbon button: the panels and key tips place it by the size it is shown at.
    /// </summary>
    public interface IRibbonButton
    {
        ButtonSize CurrentSize { get; }
    }
}
