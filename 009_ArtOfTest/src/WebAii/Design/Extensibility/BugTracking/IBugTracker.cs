using System.ComponentModel;
using System.Windows.Controls;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// Interface for WakeUp.exe to submit bugs to any bug tracker meeting this interface.
    /// </summary>
    public interface IBugTracker
    {
        /// <summary>
        /// Retrieves Name of BugTracker.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Checks if user has successfully connected.
        /// </summary>
        bool IsConfigured { get; }

        /// <summary>
        /// Retrieves the UI/view model for connecting to the bug tracker. 
        /// </summary>
        IBugTrackerConnectionUI ConnectionUI { get; }

        /// <summary>
        /// Submits a bug to the configured ALM tool.
        /// </summary>
        /// <param name="bug">Bug object containing Title, Author, and Description (required).</param>
        /// <returns>Number of Bug (if available)</returns>
        string SubmitBug(IBug bug);

        /// <summary>
        /// If an exception has been raised when connecting, checking ErrorMessage will let
        /// you handle individual expection and react to them appropriately.
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Need to extract settings that can be encrypted and ciphered without the plugin
        /// being directly able to break those ciphers beyond the extension.
        /// </summary>
        BugTrackerPersistableSettings GetPersistableSettings();

        /// <summary>
        /// Plugin is responsible with applying persisted settings to self accordingly.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns>Returns true if successfully applied, false if there was an error encountered</returns>
        bool ApplyPersistableSettings(BugTrackerPersistableSettings settings);

        /// <summary>
        /// Called by Load so the extension plugin appropriately can reset itself.
        /// </summary>
        void ResetSettings();
    }


    /// <summary>
    /// Settings UI for a bug tracker; property changes are raised so the hosting dialog can refresh
    /// CanSave and CanClose.
    /// </summary>
    public interface IBugTrackerConnectionUI : INotifyPropertyChanged
    {
        /// <summary>
        /// This control should provide all the UI controls needed to setup or connect
        /// to the custom bug tracker. It should update the fields in IBugTracker
        /// upon inputing new values.
        /// </summary>
        Control SettingsControl { get; }

        /// <summary>
        /// Property indicator by SettingsControl whether or not SOAP IsDirty has occurred.
        /// </summary>
        bool CanSave { get; }

        /// <summary>
        /// Host should check this before closing the settings UI.
        /// </summary>
        bool CanClose { get; }

        /// <summary>
        /// Called when the settings UI is closed or saved.
        /// </summary>
        void OnClose();
        void OnSave();
    }
}
