namespace Telerik.Windows.Documents.Model.Themes
{
    public enum ThemeFontsEnum
    {
        none,
        major
    }
}
