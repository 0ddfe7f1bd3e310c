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
    /// Event arguments of a project being closed.
    /// </summary>
    public class ProjectClosedEventArg : EventArgs
    {
    }
}
