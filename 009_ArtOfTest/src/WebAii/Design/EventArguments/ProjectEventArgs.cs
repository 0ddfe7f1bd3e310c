using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Event arguments that carry the project an event is about (created, opened, selected, saved).
    /// </summary>
    public class ProjectEventArgs : EventArgs
    {
        public ProjectEventArgs(Project project)
        {
            Project = project;
        }

        public Project Project { get; private set; }
    }

    /// <summary>
    /// Event arguments of a test or project moved to a new path.
    /// </summary>
    public class RenameEventArg : EventArgs
    {
        public RenameEventArg(string oldPath, string newPath)
        {
            OldPath = oldPath;
            NewPath = newPath;
        }

        public string OldPath { get; private set; }

        public string NewPath { get; private set; }
    }
}
