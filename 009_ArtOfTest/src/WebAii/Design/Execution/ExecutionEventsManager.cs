using System;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Tells listeners (the command-line runner) of each test result the execution engine creates and of each
    /// step result a test result takes in. The events are raised only while FireEvents is set: the runner sets it
    /// when it saves the run after every step (otherwise it adds each test's result itself, once the test ran).
    /// </summary>
    public static class ExecutionEventsManager
    {
        public static event Action<TestResult> TestResultCreated;

        public static event Action<AutomationStepResult> StepCompleted;

        /// <summary>
        /// Whether TestResultCreated and StepCompleted are raised.
        /// </summary>
        public static bool FireEvents { get; set; }

        public static void FireTestResultCreated(TestResult result)
        {
            Action<TestResult> handler = TestResultCreated;
            if (FireEvents && handler != null)
            {
                handler(result);
            }
        }

        public static void FireStepCompleted(AutomationStepResult stepResult)
        {
            Action<AutomationStepResult> handler = StepCompleted;
            if (FireEvents && handler != null)
            {
                handler(stepResult);
            }
        }
    }
}
