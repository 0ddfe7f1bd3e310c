/*
 * Event data raised before a project loads, recording the project and whether loading succeeded;
 * the one-argument constructor means success with an empty error string.
 */
using System;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class BeforeProjectLoadArgs : EventArgs
    {
        public Project Project { get; private set; }

        public string Error { get; private set; }

        public bool LoadSuccessful { get; private set; }

        /// <summary>
        /// Delegates to the full constructor with success set to true and an empty error string.
        /// </summary>
        public BeforeProjectLoadArgs(Project project) : this(project, true, "")
        {
        }

        public BeforeProjectLoadArgs(Project project, bool succesful, string error)
        {
            Project = project;
            Error = error;
            LoadSuccessful = succesful;
        }
    }
}
