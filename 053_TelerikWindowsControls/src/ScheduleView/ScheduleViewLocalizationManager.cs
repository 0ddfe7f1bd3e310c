using System.Resources;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Represents the default <see cref="LocalizationManager"/> implementation used in ScheduleView.
    /// </summary>
    public class ScheduleViewLocalizationManager : LocalizationManager
    {
        /// <summary>
        /// Gets the localized string for the specified key.
        /// </summary>
        public override string GetStringOverride(string key)
        {
            // A missing or empty resource falls back to the key itself, so the UI shows the key
            // instead of a blank.
            string result = base.GetStringOverride(key);
            if (string.IsNullOrEmpty(result))
            {
                result = key;
            }

            return result;
        }
    }
}
