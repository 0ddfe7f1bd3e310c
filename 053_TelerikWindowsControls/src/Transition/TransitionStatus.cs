namespace Telerik.Windows.Controls.TransitionControl
{
    /// <summary>
    /// Where a transition of a <see cref="RadTransitionControl"/> is.
    /// </summary>
    public enum TransitionStatus
    {
        Started,
        Completed,
        Interrupted
    }
}
