using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.DialogMatchUpdate;
using ArtOfTest.WebAii.Design.UI;
using System;
using System.ComponentModel;
using System.Linq;
using Telerik.TestStudio.Aws;
using Telerik.TestStudio.BaseUI.UI.Interfaces;
using Telerik.Windows.Controls;

using Telerik.TestStudio.BaseUI.UI.WelcomeView.ViewModels;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design
{
	/// <summary>
	/// View model wrapper for the custom settings dialog.
	/// </summary>
	public class UserSettingsViewModel : ViewModelBase
	{
		RecordingViewModel recordingViewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingsViewModel"/> class.
		/// </summary>
		/// <param name="userSettings">The user settings.</param>
		/// <param name="transManager">The translation manager used by the system.</param>
		/// <param name="isStandaloneHost">If true, the dialog is shown in release mode and should be displayed using the installation defaults</param>
		/// <param name="preSelectGroup">Preselect a group given the group name.</param>
		internal UserSettingsViewModel(UserSettings userSettings, TranslationManager transManager, bool isStandaloneHost, string preSelectGroup)
		{
			Pages = new ObservableCollection<IUserSettingsPageViewModel>();
			this.recordingViewModel = new RecordingViewModel(userSettings);
			this.recordingViewModel.PropertyChanged += RecordingViewModel_PropertyChanged;

			Pages.Add(new GeneralViewModel(userSettings));
			Pages.Add(this.recordingViewModel);
			Pages.Add(new ImageCapturingViewModel(userSettings));
			// The updater is given a fresh Connector and a fixed key, so every settings dialog
			// builds its own updater.
			Pages.Add(new BrowsersViewModel(userSettings, new DialogMatchUpdater(new Connector(), "example-dialog-updates")));
			Pages.Add(new IdentificationViewModel(userSettings));

			// Add script settings page
			if (isStandaloneHost)
			{
				Pages.Add(new ScriptViewModel(userSettings));
			}

			// This page will only show up for the TestAdvisor, and will not be shown for the
			// InHouse host
			if (!isStandaloneHost)
			{ Pages.Add(new InstallationViewModel(false)); }

			Pages.Add(new TranslatorsViewModel(userSettings, transManager));

			// Analytics
			Pages.Add(new ArtOfTest.WebAii.Design.UI.AnalyticsViewModel());

			// Add logging settings page for Standard users since only the Standard users can access tech support logging
			if(ArtOfTest.Common.Licensing.Orchestrator.Current.SKU == ArtOfTest.Common.Licensing.VariantSKU.StandardEdition)
			{
				Pages.Add(new LoggingInfoViewModel());
			}


			// An empty or whitespace group selects the first page; otherwise the match ignores
			// case, and an unknown name leaves SelectedPage null.
			if (string.IsNullOrWhiteSpace(preSelectGroup))
			{ SelectedPage = Pages[0]; }
			else
			{ SelectedPage = Pages.FirstOrDefault(p => p.Heading.ToLowerInvariant() == preSelectGroup.ToLowerInvariant()); }
		}

		void RecordingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the recording page is listened to, so IsValid is re-raised only when that page
			// reports a validity change; other pages changing validity do not refresh the OK
			// button.
			if (e.PropertyName == nameof(IsValid))
			{ OnPropertyChanged(() => IsValid); }
		}

		/// <summary>
		/// This is used to enable OK button on dialog in case of data validation for new settings.
		/// </summary>
		public bool IsValid
		{
			// Evaluated on every read; all pages must be valid, and an empty page list counts as
			// valid.
			get
			{
				foreach (var page in Pages)
				{
					if (!page.IsValid)
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Gets the collection of child pages to this model.
		/// </summary>
		/// <value>
		/// The pages.
		/// </value>
		public ObservableCollection<IUserSettingsPageViewModel> Pages { get; private set; }

		IUserSettingsPageViewModel _selectedPage;
		/// <summary>
		/// Gets or sets a value indicating which child page is currently selected.
		/// </summary>
		/// <value>
		/// The selected page.
		/// </value>
		public IUserSettingsPageViewModel SelectedPage
		{
			get { return _selectedPage; }
			set
			{
				// Setting the same page again raises no change notification.
				if (_selectedPage != value)
				{
					_selectedPage = value;
					OnPropertyChanged(nameof(SelectedPage));
				}
			}
		}

		/// <summary>
		/// Calls Persist on all settings models.
		/// </summary>
		public void PersistModels()
		{
			// Pages that do not derive from SettingsPersistableViewModelBase are skipped and have
			// nothing saved here.
			foreach (var item in this.Pages.OfType<SettingsPersistableViewModelBase>())
			{
				item.Persist();
			}
		}

        protected override void Dispose(bool disposing)
        {
			// Detaches the handler added in the constructor so the recording page does not keep
			// this dialog model alive.
			this.recordingViewModel.PropertyChanged -= RecordingViewModel_PropertyChanged;
        }
    }
}
