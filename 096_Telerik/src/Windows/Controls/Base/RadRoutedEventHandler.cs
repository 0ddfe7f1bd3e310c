namespace Telerik.Windows
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Handles a routed event of the suite's controls.
    /// </summary>
    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}
