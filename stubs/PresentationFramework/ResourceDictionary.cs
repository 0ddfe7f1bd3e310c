// Stands in for WPF's System.Windows.ResourceDictionary (PresentationFramework) in tests under Mono: the suite's
// Theme (096) keeps its resources in a field of it, so the theme that the older IDE's package (012's WebAiiVSIP) sets
// when the package tests load it needs the type to load; no theme resources are read there.

namespace System.Windows
{
    public class ResourceDictionary
    {
    }
}
