using System.Globalization;
using System.Resources;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The texts the controls show, looked up by key through Manager (an instance the application
    /// or a control sets; a subclass may override GetStringOverride) in its ResourceManager for its
    /// Culture, else DefaultCulture, else the current UI culture. With no manager or no such entry
    /// the key itself is shown, since the suite's own string tables are not in the repository.
    /// </summary>
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; }

        public static CultureInfo DefaultCulture { get; set; }

        public ResourceManager ResourceManager { get; set; }

        public CultureInfo Culture { get; set; }

        public static string GetString(string key)
        {
            string text = Manager != null ? Manager.GetStringOverride(key) : null;
            return text ?? key;
        }

        public virtual string GetStringOverride(string key)
        {
            return this.ResourceManager != null ? this.ResourceManager.GetString(key, this.Culture ?? DefaultCulture ?? CultureInfo.CurrentUICulture) : null;
        }
    }
}
