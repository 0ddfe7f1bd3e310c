namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data of a grid's SelectionChanging event: setting Cancel keeps the selection as it is.
    /// </summary>
    public class SelectionChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
    }
}
