// Stands in for WPF's System.Windows.Markup.XamlParseException (PresentationFramework) in tests under Mono: the older
// IDE's tip (012's WebAiiTestTip.Load) tells a XAML parse error apart from its other load failures, so its load needs
// the type when the tests open a test through it; no XAML is parsed there.

namespace System.Windows.Markup
{
    public class XamlParseException : SystemException
    {
    }
}
