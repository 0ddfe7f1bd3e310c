/*
 * Runs the settings dialog over a clone of the caller's UserSettings, so the pages edit only the
 * copy until OK. IsValid changes from the view model enable or disable the OK button. On OK,
 * OnPostPrompt applies reference changes to the selected project, copies the clone back,
 * regenerates code where needed and persists the pages; every close then unhooks and disposes the
 * view model.
 */
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Orchestrator = ArtOfTest.WebAii.Design.Orchestrator;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for UserSettingsLayout.xaml
    /// </summary>
    public partial class UserSettingsLayout : ModalDialogContentBase
    {
        /// <summary>
        /// The caller's live settings, written only when the dialog is confirmed.
        /// </summary>
        private UserSettings recorderSettings;
        /// <summary>
        /// Working copy the pages edit; compared with the live settings on OK to find changes.
        /// </summary>
        private UserSettings tmpSettings;
        private IUIProject iUIproject;

        internal UserSettingsLayout(UserSettings settings, TranslationManager transManager, IUIProject iUIproject, string preSelectGroup = "")
        {
            StylesLoader.LoadStylesForNonStandalone(this, StylesLoader.BrushesStyleUri, StylesLoader.InputStylesUri, StylesLoader.TextStylesStyleUri);
            InitializeComponent();            

            recorderSettings = settings;
            // Cloning here means a cancelled dialog leaves the caller's object as it was.
            tmpSettings = recorderSettings.Clone() as UserSettings;
            this.iUIproject = iUIproject;

            ViewModel = new UserSettingsViewModel(tmpSettings, transManager, iUIproject is StandaloneHost, preSelectGroup);

            ViewModel.PropertyChanged += Model_PropertyChanged;
            DataContext = ViewModel;
        }

        private UserSettingsViewModel ViewModel { get; set;}

        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsValid matters here; it enables or disables the OK button so invalid settings
            // can't be confirmed.
            if(e.PropertyName == "IsValid")
            {   
                OnButtonStateChanged(DialogResult.OK, ViewModel.IsValid);
            }
        }

        private void OnDialogClose()
        {
            // Unsubscribing before Dispose stops the view model from calling back into a closed
            // dialog.
            ViewModel.PropertyChanged -= Model_PropertyChanged;
            ViewModel.Dispose();
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if (prompt == DialogResult.OK)
            { 
                // Except yields distinct set differences: old {A, B} and new {B, C} give added {C}
                // and removed {A}.
                var addedReferences = tmpSettings.ProjectReferences.Except(recorderSettings.ProjectReferences);
                // The lazy queries are copied into lists before any project change runs, so the
                // differences reflect the settings as they stood at OK.
                var addedRerefencesList = new List<string>();
                foreach (var item in addedReferences)
                {
                    addedRerefencesList.Add(item);
                }

                var removedReferences = recorderSettings.ProjectReferences.Except(tmpSettings.ProjectReferences);
                var removedRerefencesList = new List<string>();
                foreach (var item in removedReferences)
                {
                    removedRerefencesList.Add(item);
                }

                foreach (var item in addedRerefencesList)
                {
                    iUIproject.AddProjectReference(iUIproject.SelectedProject, item);
                }

                foreach (var item in removedRerefencesList)
                {
                    iUIproject.RemoveProjectReference(iUIproject.SelectedProject, item);
                }

                // Element code is regenerated once if any reference was added or removed.
                if (addedRerefencesList.Count != 0 || removedRerefencesList.Count != 0)
                {
                    iUIproject.SelectedProject.RegenerateElementsCode();
                }
               
                // The old namespace is captured before CopyFrom overwrites it, so a rename can be
                // detected.
                var oldNamespace = recorderSettings.Namespace;
                recorderSettings.CopyFrom(tmpSettings);
                if (recorderSettings.Namespace != oldNamespace)
                {
                    iUIproject.SelectedProject.RegenerateElementsCode();
                    iUIproject.CodeService.UpdateNamespace(iUIproject.SelectedProject, recorderSettings.Namespace);
                }
                if (recorderSettings.DefaultWPFApplication != tmpSettings.DefaultWPFApplication)
                {
                    recorderSettings.DefaultWPFApplication = tmpSettings.DefaultWPFApplication;
                }
                Orchestrator.Current.OnProjectDirtied(Orchestrator.Current.Project.ProjectFileFullPath);

                // Regenerate code if needed
                if (Orchestrator.Current.SKU == DesignSKU.Standalone)
                {
                    Orchestrator.Current.UIProject.CodeService.UpdateBaseClass(recorderSettings.BaseClassName);
                }

                ViewModel.PersistModels();

                if(Orchestrator.Current.SKU == DesignSKU.VS2010)
                {
                    // First throws if no LoggingInfoViewModel page exists, so this branch needs
                    // that page.
                    ArtOfTest.Common.TraceInfo.TraceLogFileEnabled = ViewModel.Pages.OfType<LoggingInfoViewModel>().First().IsLoggingEnabled;   
                }
            }

            // Runs for OK and every other result, so the view model is disposed however the dialog
            // ends.
            OnDialogClose();
        }

        public override string Title
        {
            get { return "Settings"; }
        }

        public override bool CanResize
        {
            get { return false; }
        }
    }
}
