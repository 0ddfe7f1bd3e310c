namespace Telerik.TestingFramework
{
    /// <summary>
    /// Event handler whose sender is typed, so handlers need no cast.
    /// </summary>
    public delegate void EventHandler<in TSender, in TEventArgs>(TSender sender, TEventArgs e);
}
