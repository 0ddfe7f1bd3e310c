namespace Telerik.Windows.Documents.Model.Themes
{
    public enum ThemeColorsEnum
    {
        none,
        text1,
        background1,
        accent1,
        accent2,
        accent3,
        accent4,
        accent5,
        accent6
    }
}
