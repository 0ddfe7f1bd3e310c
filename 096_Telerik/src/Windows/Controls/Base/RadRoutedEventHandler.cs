namespace Telerik.Windows
{
    using System.Windows;

    /// <summary>
    /// Routed event data of the suite's controls.
    /// </summary>
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs()
        {
        }

        public RadRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }

    /// <summary>
    /// Handles a routed event of the suite's controls.
    /// </summary>
    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}
