// Stands in for WPF's font types (PresentationCore: System.Windows.Media.FontFamily, System.Windows.FontStyle,
// FontWeight and FontStretch) in tests under Mono: the WPF FlowDocument of ArtOfTest.WebAii names them in its data
// members, and the Loader lists that data contract among the known types that an older XML test is read with, so the
// class needs them to load; a conversion never reads a document's font.

namespace System.Windows.Media
{
    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; private set; }
    }
}

namespace System.Windows
{
    public struct FontStyle
    {
    }

    public struct FontWeight
    {
    }

    public struct FontStretch
    {
    }
}
