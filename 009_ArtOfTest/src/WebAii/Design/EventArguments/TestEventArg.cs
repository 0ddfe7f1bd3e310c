using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Event arguments that carry the test an event is about.
    /// </summary>
    public class TestEventArg : EventArgs
    {
        public TestEventArg(Test test)
        {
            Test = test;
        }

        public Test Test { get; private set; }
    }

    /// <summary>
    /// Event arguments of a project being closed: the project (its data manager is still set while the event is raised).
    /// </summary>
    public class ProjectClosedEventArg : EventArgs
    {
        public ProjectClosedEventArg(Project project)
        {
            Project = project;
        }

        public Project Project { get; private set; }
    }
}
