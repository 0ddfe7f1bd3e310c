// Stands in for WPF's System.Windows.Media.ImageSource (PresentationCore) in tests under Mono: the profiler
// components (IProfilerComponent.Icon16x16) name it in their signatures; a run never asks for an icon.

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}
