using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// What a coded test's OnBeforeTestStarted is given: the test about to run; setting
    /// CancelTestExecution keeps its steps from running (they are recorded as results only).
    /// </summary>
    public class BeforeTestStartedArgs : EventArgs
    {
        public BeforeTestStartedArgs(Test test)
        {
            this.Test = test;
        }

        public Test Test { get; private set; }

        public bool CancelTestExecution { get; set; }
    }
}
