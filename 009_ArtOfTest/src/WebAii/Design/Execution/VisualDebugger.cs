using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The run's side of the visual debugger (ExecutionContext.VisualDebugger): what the run shows
    /// (the current step, message, detail, progress, result and the seconds left of an element wait)
    /// and whether it pauses. A run pauses only with debugging enabled (DebuggerOptions.IsEnabled)
    /// and in step mode, which the debugger's window sets together with the resume and re-run
    /// requests; the window releases a paused run through ResetSignal. The window belongs to the
    /// designer (it is not in the repository), so a run outside it never pauses.
    /// </summary>
    public class VisualDebugger
    {
        private readonly DebuggerOptions _options;

        /// <summary>
        /// The debugger of the context's run with the run's options; the kind of test (web or WPF)
        /// matters only to the designer's window.
        /// </summary>
        internal VisualDebugger(ExecutionContext context, DebuggerOptions options, TestType testType)
        {
            _options = options ?? new DebuggerOptions();
        }

        public bool IsEnabled
        {
            get { return _options.IsEnabled; }
        }

        /// <summary>
        /// Pause before the next step; the engine clears it once that step starts.
        /// </summary>
        public bool IsStepMode { get; set; }

        public bool IsResumeRequested { get; private set; }

        public bool IsReRunRequested { get; private set; }

        /// <summary>
        /// Set while the run waits for the debugger to let it go on (ConfirmState(true)).
        /// </summary>
        public bool IsPaused { get; private set; }

        /// <summary>
        /// What a paused run waits on; the debugger's window sets it to go on.
        /// </summary>
        public AutoResetEvent ResetSignal { get; set; }

        public AutomationStepBase CurrentStep { get; private set; }

        public string Message { get; private set; }

        public string Detail { get; private set; }

        public int CurrentStepNumber { get; private set; }

        public int StepCount { get; private set; }

        public TestResult CurrentResult { get; private set; }

        /// <summary>
        /// The seconds left of the element wait in progress (0 when none).
        /// </summary>
        public int WaitSecondsLeft { get; private set; }

        public bool IsShutDown { get; private set; }

        public void SetCurrentStep(AutomationStepBase step)
        {
            CurrentStep = step;
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetDetail(string detail)
        {
            Detail = detail;
        }

        public void SetProgress(int current, int total)
        {
            CurrentStepNumber = current;
            StepCount = total;
        }

        public void SetCurrentResult(TestResult result)
        {
            CurrentResult = result;
        }

        public void UpdateTimer(int secondsLeft)
        {
            WaitSecondsLeft = secondsLeft;
        }

        /// <summary>
        /// Brings the debugger's window to the front; a run without the window has none.
        /// </summary>
        public void SetFocus()
        {
        }

        /// <summary>
        /// Whether the run pauses before (or after) the step whose result is given: in step mode, or
        /// before a step that has a break point (DebuggerOptions.BreakPoints).
        /// </summary>
        public bool CheckPause(AutomationStepResult stepResult, bool beforeStepExecution)
        {
            return IsEnabled && !IsShutDown && (IsStepMode
                || (beforeStepExecution && stepResult != null && _options.BreakPoints != null
                    && _options.BreakPoints.Contains(stepResult.RunTimeStepId)));
        }

        public void ConfirmState(bool paused)
        {
            IsPaused = paused;
        }

        /// <summary>
        /// Clears the requests of the last pause.
        /// </summary>
        public void Reset()
        {
            IsResumeRequested = false;
            IsReRunRequested = false;
        }

        /// <summary>
        /// The run ends; the run does not pause any more.
        /// </summary>
        public void ShutDown()
        {
            IsShutDown = true;
        }
    }
}
