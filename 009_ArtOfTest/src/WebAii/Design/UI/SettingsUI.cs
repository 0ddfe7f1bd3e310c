using System;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Windows;
using ArtOfTest.Common.Surface;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Shows the user settings dialog, owned by the recording surface window.
    /// </summary>
    class SettingsUI
    {
		private UserSettings _tmpSettings;
		private UserSettings _userSettings;
		private HostWindowWrapper _window;
		private UserSettingsLayout _userSettingsUI;

        public SettingsUI(UserSettings currentSettings, TranslationManager transManager)
        {
			_userSettings = currentSettings;
			// The dialog edits this clone, so closing without Save leaves _userSettings unchanged.
			_tmpSettings = currentSettings.Clone() as UserSettings;

			// Get reference to user settings UI
			_userSettingsUI = new UserSettingsLayout();
			_userSettingsUI.CloseSettings += new EventHandler<CloseSettingsEventArgs>(_userSettingsUI_CloseSettings);

			_window = new HostWindowWrapper(_userSettingsUI, Orchestrator.Current.RecordingSurface.Handle);

			// Set some Ui properties
			_window.Title = "User Settings";
			_window.ResizeMode = ResizeMode.NoResize;
			_window.SizeToContent = SizeToContent.Height;
			_window.Size = new Size(560, 300);

			// Initialize user UI with the current settings values
			_userSettingsUI.Initialize(_tmpSettings, transManager);
        }

		/// <summary>
		/// Unhooked first so one instance handles at most one close. On Save the values are copied
		/// into the original object rather than replacing the reference, and the project is marked
		/// dirty.
		/// </summary>
		void _userSettingsUI_CloseSettings(object sender, CloseSettingsEventArgs e)
		{
			// Unhook event handler
			_userSettingsUI.CloseSettings -= new EventHandler<CloseSettingsEventArgs>(_userSettingsUI_CloseSettings);

			// Close the UI
			_window.Close();

			// If the mode is save
			if (e.Mode == CloseMode.Save)
			{
				// Copy over the values
				_userSettings.CopyFrom(_tmpSettings);

				// Notify the system that the project need to be saved 
				// (since user settings are saved in the project file).
				Orchestrator.Current.OnProjectDirtied(Orchestrator.Current.Project.ProjectFileFullPath);
			}  
		}

		/// <summary>
		/// Shows the UI.
		/// </summary>
		public void Show()
		{
			_window.Show();
		}
	}
}
