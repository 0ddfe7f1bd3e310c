namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The project folder as the light tests provider lists it (always its first folder): a folder that knows its
    /// project and the project's settings file.
    /// </summary>
    public class LightProject : LightFolder
    {
        public LightProject(string providerKey, string folderPath, string projectRootPath, Project project)
            : base(providerKey, folderPath, projectRootPath)
        {
            this.Project = project;
        }

        public Project Project { get; private set; }

        /// <summary>
        /// The project's settings file (Settings.aiis in the project folder), which source control keeps for it.
        /// </summary>
        public string SettingsPath
        {
            get { return System.IO.Path.Combine(this.Path, "Settings.aiis"); }
        }

        private bool isDirty;

        /// <summary>
        /// Raised with the new state when the project gets or loses unsaved changes.
        /// </summary>
        public event System.Action<bool> DirtyStateChanged;

        /// <summary>
        /// Whether the project has unsaved changes (its settings); setting the same value again raises nothing.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                if (isDirty != value)
                {
                    isDirty = value;
                    DirtyStateChanged?.Invoke(value);
                }
            }
        }
    }
}
