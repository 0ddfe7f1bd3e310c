// Stands in for WPF's System.Windows.ThemeInfoAttribute and ResourceDictionaryLocation (PresentationFramework) in tests
// under Mono: the suite's assemblies (018, 019, 053, 057, 060, 096, 098) carry the attribute that points WPF at their
// themes/generic.xaml, and Mono reads an assembly's attributes when another assembly uses its internals (the friend
// check), which fails if the attribute's type doesn't load; no theme is looked up there.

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
