/*
 * Event data for converting one test file of a project; project and path are fixed at
 * construction, while State starts as RequestConversion and, like RemoveReadOnly, can be changed
 * by handlers.
 */
using System;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class ConvertTestArgs : EventArgs
    {
        public Project Project
        {
            get;
            private set;
        }
        public string TestPath
        {
            get;
            private set;
        }
        public ConvertTestState State
        {
            get;
            set;
        }
        public bool RemoveReadOnly
        {
            get;
            set;
        }

        public ConvertTestArgs(string fullTestPath, Project project)
        {
            Project = project;
            TestPath = fullTestPath;
            State = ConvertTestState.RequestConversion;
        }
    }
}
