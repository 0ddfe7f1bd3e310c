using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.BugTracking;
using System.Linq;
using System.Data;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution.BugTracking
{
    /// <summary>
    /// Files one bug per failed top-level test, for the step that actually failed, and adds the
    /// tracker's messages to that test's result.
    /// </summary>
    class BugTrackingExecutionExtension : IExecutionExtension, ITestListExecutionExtension
    {
        BugConfigurationSet _bugConfiguration;
        /// <summary>
        /// Holds the failing step of a sub test until the calling test completes. It is cleared
        /// after each submit, so a later test never reuses it.
        /// </summary>
        AutomationStep _failedSubTestStep;

        public BugTrackingExecutionExtension(BugConfigurationSet bugConfiguration)
        {
            _bugConfiguration = bugConfiguration;
        }

        internal string FormattedBugDescriptionMask
        {
            get
            {
                if (string.IsNullOrEmpty(_bugConfiguration.BugDescriptionMask))
                {
                    return string.Empty;
                }

                // Turns the user-facing placeholder into a format slot, so the tracker can fill in
                // the description as argument 0.
                return _bugConfiguration.BugDescriptionMask.Replace("{Description}", "{0}");
            }
        }

        internal string FormattedBugTitleMask
        {
            get
            {
                if (string.IsNullOrEmpty(_bugConfiguration.BugTitleMask))
                {
                    return string.Empty;
                }

                // Step name becomes slot 0 and test name becomes slot 1, so arguments must be
                // passed in that order.
                return _bugConfiguration.BugTitleMask.Replace("{Step name}", "{0}").Replace("{Test name}", "{1}");
            }
        }

        public void OnBeforeTestListStarted(TestList list)
        {            
        }

        public void OnAfterTestListCompleted(RunResult result)
        {
        }

        public void OnStepFailure(ExecutionContext executionContext, AutomationStepResult stepResult)
        {            
        }

        public void OnBeforeTestStarted(ExecutionContext executionContext, Test test)
        {            
        }

        public DataTable OnInitializeDataSource(ExecutionContext executionContext)
        {
            return null;
        }

        public void OnAfterTestCompleted(ExecutionContext executionContext, TestResult result)
        {
            /**
             * On fail, we want to submit the bug for the step that failed, for that reason we must look for the last
             * step result of the test result. If it was an exception, we get the step from the test, that failed
             * with an exception. However, this test may be a sub test, in this case we get the last step result exception
             * only when the last test ran. To do that we need to keep a reference to the failed step of the smaller test.
             */
            if (result.Result == ResultType.Fail)
            {
                // A sub test only records its failing step here. The bug is filed once the outer
                // test finishes, so it is filed once rather than twice.
                if (executionContext.ExecutingTestAsStep)
                {
                    // The last step result of a failed sub test is taken to be the failing step.
                    // Last() throws if there are no step results.
                    var testStepResult = result.StepResults.Last();
                    _failedSubTestStep = executionContext.Test.Steps[testStepResult.TestStepIndex] as AutomationStep;
                }
                else if (_failedSubTestStep == null)
                {
                    var lastStepResult = result.StepResults.Last();
                    var failedStep = ExecutionUtils.GetStepByAutomationStepResult(executionContext.Test, lastStepResult);
                    SubmitBug(result, failedStep);
                }
                else
                {
                    // The outer test failed because of a sub test, so the bug names the inner step
                    // rather than the outer test-as-step.
                    SubmitBug(result, _failedSubTestStep);
                    _failedSubTestStep = null;
                }
            }
            else if (!executionContext.ExecutingTestAsStep)
            {
                _failedSubTestStep = null;
            }
        }

        private void SubmitBug(TestResult testResult, ProjectModel.AutomationStep step)
        {
            // The exception is taken from the outer result's last step even when the step passed
            // in belongs to a sub test.
            var stepResult = testResult.StepResults.Last();

            var messages = BugTrackersFactory.Current.SubmitBugSilent(testResult,
                                                                      stepResult.Exception,
                                                                      step,
                                                                      FormattedBugTitleMask,
                                                                      FormattedBugDescriptionMask,
                                                                      _bugConfiguration.BugAddAttachment);
            // A null message list is skipped, so nothing is appended.
            if (messages != null)
            {
                foreach (var message in messages)
                {
                    testResult.AppendMessage(message);
                }
            }

            // Publishes the result with the tracker messages appended, so later extensions see
            // them.
            ExtensionsManager.Current.CurrentTestResult = testResult;
        }
    }
}
