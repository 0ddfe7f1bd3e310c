/*
 * Event data for a project upgrade request, holding the project, the test paths involved, an error
 * message and a settable state that starts at RequestUpgrade.
 */
using System;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class ProjectUpgradeArgs : EventArgs
    {
        private Version _projectVersion;

        public string Error
        {
            get;
            set;
        }

        public string[] TestPaths
        {
            get; private set;
        }

        public Project Project
        {
            get; private set;
        }

        public Version ProjectVersion
        {
            get
            {
                if (Project == null)
                    return new Version();
                // Parses Project.Version once and caches it; with no project, a new zero Version
                // is returned each time and nothing is cached.
                return _projectVersion ?? (_projectVersion = new Version(Project.Version));
            }
        }

        public ProjectUpgradeStates State
        {
            get; set;
        }

        public ProjectUpgradeArgs(Project proj, string[] testPaths)
        {
            Project = proj;
            TestPaths = testPaths;
            State = ProjectUpgradeStates.RequestUpgrade;
        }
    }
}
