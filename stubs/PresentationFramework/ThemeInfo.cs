// Stands in for WPF's System.Windows.ThemeInfoAttribute and ResourceDictionaryLocation (PresentationFramework) in tests
// under Mono: a control-suite assembly names its theme dictionary with the attribute, and Mono reads an assembly's
// attributes (for its InternalsVisibleTo) when its tests reach its internals, so the attribute's types must load.

namespace System.Windows
{
    public enum ResourceDictionaryLocation
    {
        None = 0,
        SourceAssembly = 1,
        ExternalAssembly = 2
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
        }
    }
}
