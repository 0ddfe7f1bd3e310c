using System;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Data;

namespace ArtOfTest.WebAii.Design.ProjectModel {
    /// <summary>
    /// Represents a Settings file. Read/write capabalities for this file will exist only on this node.
    /// </summary>
    public class SettingsNode : FileBasedNode {
        /// <summary>
        /// Creates a new instance of this node.
        /// </summary>
        public SettingsNode(FileBasedNodeCollection parent, string path)
            : base(parent, path) {
        }

        /// <summary>
        /// Saves settings data for project opened.
        /// </summary>
        public void SaveFile() {

            Project project = ContainingProject.Project;
            UserSettings settings = project.UserSettings;

            try {
                // Runs before the write so the settings file is made editable under source control
                // first; if this throws, nothing is written.
                Host.EditControlledNode(this, true, false);

                FileHandler<UserSettings> handler = new FileHandler<UserSettings>();
                handler.SaveToDisk(FilePath, settings);
                // Per-user settings are written after the shared file, so a failed file save skips
                // them too.
                settings.WritePerUserSettings();

            } catch {
                // Every exception is swallowed and only logged; callers get no signal that the
                // save failed.
                Host.LogMessage(String.Format("Error saving project settings for '{0}'", project.Name), true);
            }
        }

        /// <summary>
        /// Gets a value specifying that this node type can be source-controlled.
        /// </summary>
        public override bool DisplaysSourceControlStatus {
            get {
                return true;
            }
        }
    }
}
