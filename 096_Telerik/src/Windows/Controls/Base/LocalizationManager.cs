using System.Globalization;
using System.Resources;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The texts the controls show, looked up by key in Manager (a resource manager the
    /// application sets) for the current UI culture. With no manager or no such entry the key
    /// itself is shown, since the suite's own string tables are not in the repository.
    /// </summary>
    public static class LocalizationManager
    {
        public static ResourceManager Manager { get; set; }

        public static string GetString(string key)
        {
            string text = Manager != null ? Manager.GetString(key, CultureInfo.CurrentUICulture) : null;
            return text ?? key;
        }
    }
}
