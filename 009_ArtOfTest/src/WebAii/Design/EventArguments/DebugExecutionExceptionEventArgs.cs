using System;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// The failed step of a run that the user asked to debug (the test explorer's Debug command on a failed step): its
    /// result, the step and the run's result.
    /// </summary>
    public class DebugExecutionExceptionEventArgs : EventArgs
    {
        public DebugExecutionExceptionEventArgs(AutomationStepResult stepResult, AutomationStep step, TestResult testResult)
        {
            StepResult = stepResult;
            Step = step;
            TestResult = testResult;
        }

        public AutomationStepResult StepResult { get; private set; }

        public AutomationStep Step { get; private set; }

        public TestResult TestResult { get; private set; }
    }
}
