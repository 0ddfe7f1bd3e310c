// Stands in for WPF's System.Windows.DataTemplate and System.Windows.Controls.DataTemplateSelector
// (PresentationFramework) in tests under Mono: the property grid's data accessors name them in their
// signatures and return null for them when no editor supplies a template; nothing calls a member.

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public class DataTemplate
    {
    }
}

namespace System.Windows.Controls
{
    public class DataTemplateSelector
    {
    }
}
