// Stands in for WPF's System.Windows.RoutedEvent, RoutedEventArgs and the command events' ExecutedRoutedEventArgs and
// CanExecuteRoutedEventArgs (PresentationCore) in tests under Mono: the test packages' contract (009's ITestStudioPkg)
// takes the command events in its handlers, and the suite's RadButton, which 091's WebPkg keeps in a field, declares a
// routed event, so the package needs them to load when the host's start loads it; no event is routed there.

namespace System.Windows
{
    public sealed class RoutedEvent
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Input
{
    public sealed class ExecutedRoutedEventArgs : RoutedEventArgs
    {
    }

    public sealed class CanExecuteRoutedEventArgs : RoutedEventArgs
    {
    }
}
