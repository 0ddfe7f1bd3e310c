namespace Telerik.Windows.Controls.External
{
    /// <summary>
    /// The Office Black theme as programs outside the suite set it (StyleManager.ApplicationTheme); like every theme
    /// here it adds no resources, the controls keep the WPF look (written from its callers).
    /// </summary>
    public class Office_BlackThemeExternal : Theme
    {
    }
}
