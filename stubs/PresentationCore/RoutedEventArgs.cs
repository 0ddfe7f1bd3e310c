// Stands in for WPF's System.Windows.RoutedEventArgs and the command events' ExecutedRoutedEventArgs and
// CanExecuteRoutedEventArgs (PresentationCore) in tests under Mono: the test packages' contract (009's ITestStudioPkg)
// takes them in its command handlers, so a package (091's WebPkg) needs them to load when the host's start loads it; no
// command is routed there.

namespace System.Windows
{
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
