using System;
using System.Linq;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The design host's root object: the running host (the IDE, the Visual Studio package, the HTTP agent) sets
    /// Current to itself; with none set, design-time code runs without a host.
    /// </summary>
    public partial class Orchestrator
    {
        public static Orchestrator Current { get; set; }

        /// <summary>
        /// The edition the host runs as.
        /// </summary>
        public DesignSKU SKU { get; set; }

        private Project project;

        /// <summary>
        /// The project open in the host; setting another raises ActiveProjectChanged.
        /// </summary>
        public Project Project
        {
            get { return project; }
            set
            {
                if (project == value)
                    return;
                project = value;
                var handler = ActiveProjectChanged;
                if (handler != null)
                    handler(this, new GenericEventArgs<string>(value != null ? value.ProjectFileFullPath : null));
            }
        }

        /// <summary>
        /// Raised with the project file's path when the host opens another project (null when it closes the project).
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> ActiveProjectChanged;

        /// <summary>
        /// The settings of the project open in the host (null with no project open).
        /// </summary>
        public UserSettings ActiveSettings
        {
            get { return Project == null ? null : Project.UserSettings; }
        }

        /// <summary>
        /// The test open in the host's designer (null with none); setting another raises ActiveTestChanged.
        /// </summary>
        public ArtOfTest.Common.Design.ProjectModel.TestBase ActiveTest
        {
            get { return activeTest; }
            set
            {
                if (activeTest == value)
                    return;
                activeTest = value;
                OnActiveTestChanged(value);
            }
        }

        private ArtOfTest.Common.Design.ProjectModel.TestBase activeTest;

        /// <summary>
        /// The host's side of the project model (its services and the project scopes of the providers).
        /// </summary>
        public IUIProject UIProject { get; set; }

        /// <summary>
        /// The start and end colours of the tool bars' gradient as the host's shell paints its own (the older IDE's
        /// package sets them when it starts); null when the host gives none.
        /// </summary>
        public System.Drawing.Color[] ToolbarGradientColors { get; set; }

        /// <summary>
        /// The host's answer whether the file of a test that no editor holds open may be written (the older IDE's
        /// package asks its source control to check the file out); false keeps the file as it is.
        /// </summary>
        public delegate bool SaveClosedTestEvent(string testPath);

        /// <summary>
        /// Asked before the file of a test that no editor holds open is written (see SaveClosedTestEvent).
        /// </summary>
        public event SaveClosedTestEvent SaveClosedTest;

        /// <summary>
        /// The host closes its last project: the designer lets go of the host, its packages and the test it showed (a
        /// host that opens another project starts up again).
        /// </summary>
        public void ShutDown()
        {
            ActiveTest = null;
            Packages.Clear();
            UIProject = null;
        }

        /// <summary>
        /// The web recorder's window the host opened (its Recorders entry of TestType.Web): the framework manager of the
        /// browsers it records in and calibrates (null while the host has none).
        /// </summary>
        public UI.IRecorderWindowManager Recorder
        {
            get { return GetRecorderWindowManagerFromTechnology(TechnologyType.Web); }
            set
            {
                if (value == null)
                    Recorders.Remove(TestType.Web);
                else
                    Recorders[TestType.Web] = value;
            }
        }

        /// <summary>
        /// Shows the settings window of the open project (the IDE's Edit Settings command of the Project tab, the Visual
        /// Studio package's settings command): its pages edit a copy of the project's settings, which OK writes back.
        /// </summary>
        public void ShowUserSettingsConfigUI()
        {
            var settingsWindow = new UI.UserSettingsLayout(Project.UserSettings,
                ArtOfTest.Common.Design.Translation.TranslationManager.CreateTranslationManager(), UIProject);
            Telerik.TestStudio.BaseUI.UI.ModalWindow.Show(settingsWindow);
        }

        /// <summary>
        /// The test packages the host loaded, by the type of test each creates and records.
        /// </summary>
        internal Dictionary<TestType, ITestStudioPkg> Packages { get; } = new Dictionary<TestType, ITestStudioPkg>();

        /// <summary>
        /// The package of the test open in the designer (by its type), else the first package loaded; null with none.
        /// </summary>
        internal ITestStudioPkg ActivePackage
        {
            get
            {
                ITestStudioPkg package;
                if (ActiveTest != null && Packages.TryGetValue(ActiveTest.TestType, out package))
                    return package;
                return Packages.Values.FirstOrDefault();
            }
        }

        /// <summary>
        /// Raised with the path of a project file that has unsaved changes (the project's own path for its settings).
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> ProjectDirtied;

        /// <summary>
        /// Raised with the id of the help topic to show (the help view shows it).
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> HelpTopicRequested;

        /// <summary>
        /// Shows a help topic (by its id, the first part of a HelpTopicsTable entry): the host switches to its help view,
        /// which is asked for the topic.
        /// </summary>
        public void LoadHelpTopic(string topicId)
        {
            if (UIProject != null && UIProject.UIInteraction != null)
                UIProject.UIInteraction.SwitchUIContext(UIWindowsContext.Help);
            var handler = HelpTopicRequested;
            if (handler != null)
                handler(this, new GenericEventArgs<string>(topicId));
        }

        public void OnProjectDirtied(string path)
        {
            var handler = ProjectDirtied;
            if (handler != null)
                handler(this, new GenericEventArgs<string>(path));
        }
    }
}
