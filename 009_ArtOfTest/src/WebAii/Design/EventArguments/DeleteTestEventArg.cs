using System;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Event arguments of a test being deleted from the project.
    /// </summary>
    public class DeleteTestEventArg : EventArgs
    {
        public DeleteTestEventArg(TestBase test)
        {
            Test = test;
        }

        public TestBase Test { get; private set; }
    }
}
