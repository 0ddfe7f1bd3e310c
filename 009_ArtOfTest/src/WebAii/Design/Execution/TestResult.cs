/*
 * Collects the outcome of one test run: its step results, the pass/executed/not-run counters, a
 * timestamped text log, the first failure exception, start and end times, and any data-iteration
 * results. AddStepResult is the central path. It updates the counters and the log, keeps the first
 * failure, links the step back to this result and raises the step-completed event.
 * AppendOverallResult closes a run by stamping the end time, writing the summary and trimming the
 * not-run step list. Results loaded with LoadFrom hold proxy objects, which the StepResults,
 * DataIterationResults and FailureException getters turn into concrete objects the first time they
 * are read. JSON serialization includes only the members marked with JsonProperty, and XML saving
 * is refused.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.Execution.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Converters;
using Newtonsoft.Json;
using JetBrains.Annotations;
using Telerik.TestingFramework.Extensions;
using static ArtOfTest.Common.Design.VersionConstants;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The debugger view shows the executed-step counter next to the number of stored step results,
    /// so a gap between them stands out while stepping through a run.
    /// </summary>
    [DebuggerDisplay("Steps run={ExecutingTestStepCount}, results saved={StepResults.Count}")]
    [Serializable]
    [KnownType(typeof(BrowserStateCaptureMode))]
    [KnownType(typeof(TechnologyType))]
    [JsonObject(MemberSerialization.OptIn)]
    public class TestResult : IXmlPersistable, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Compared case-insensitively against each step's TestId in AddStepResult; only steps
        /// whose id matches count as executed or passed.
        /// </summary>
        private string testId;
        private string _testName;
        private string testPath;
        private string _owner;
        private string _testDescription;
        private string _projectPath;

        private bool isRerun;
        private IList<AutomationStepResult> _stepResults;
        /// <summary>
        /// The whole run log. The Message getter returns it, AddStepResult and the Append/Prepend
        /// methods add to it, and LoadFrom replaces it.
        /// </summary>
        private StringBuilder _perStepMessages;
        /// <summary>
        /// The three counters are changed only by AddStepResult, rebuilt by RecalculateStepResults,
        /// and read from XML in LoadFrom.
        /// </summary>
        private int _totalNumberOfPassedSteps;
        private int _executingTestStepCount;
        private int _totalNumberOfNotRunSteps;
        private bool _isDataDrivenResult;
        private IList<DataIterationResult> _dataIterationsResults;

        private ExecutionType _exeType;
        /// <summary>
        /// Starts as NotRun. Only Fail survives CalculateResult; any other value is recomputed from
        /// the executed count whenever Result is read.
        /// </summary>
        private ResultType _result = ResultType.NotRun;

        private ExecutionException failureException;
        private DateTime endTime;
        private DateTime startTime;
        /// <summary>
        /// Width of the default dash separator line that AppendSeparatorLine() writes.
        /// </summary>
        private int _separatorLineCharCount = 60;
        /// <summary>
        /// Character offset in the log where PrependMessage inserts next; it starts at 0, so the
        /// first prepend goes at the very top.
        /// </summary>
        private int lastPrependIndex;

        /// <summary>
        /// Descriptions of the test's steps, filled in the constructor and trimmed by
        /// RemoveExecutedStepDescriptions once the run is summarized.
        /// </summary>
        private IList<string> _notRunStepDescriptions;

        /// <summary>
        /// Excluded from binary serialization; when proxies are materialized, the getters copy this
        /// value onto nested results.
        /// </summary>
        [NonSerialized]
        private RunResult parent;

        private string _profilerResultsPath;
        private Guid _profilerResultsId;
        private Guid versionGroupKey;

        private string commitedBy;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates every collection up front so the getters and AddStepResult never see a null
        /// list. The start time is set to the moment of construction in UTC, and SetStartTime can
        /// reset it later.
        /// </summary>
        public TestResult()
        {
            _stepResults = new List<AutomationStepResult>();
            _notRunStepDescriptions = new List<string>();
            _dataIterationsResults = new ObservableCollection<DataIterationResult>();
            _perStepMessages = new StringBuilder();
            _testName = string.Empty;

            isRerun = false;
            testId = string.Empty;
            _owner = string.Empty;
            _testDescription = string.Empty;
            _projectPath = string.Empty;
            startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// The chained constructor runs first, so the lists exist before AddStepDescriptions fills
        /// them. A null test leaves the identity fields empty and adds no step descriptions.
        /// </summary>
        public TestResult(Test test) : this()
        {
            testId = test != null ? test.UniqueId.ToString() : string.Empty;
            _testName = test != null ? test.Name : string.Empty;
            testPath = test != null ? test.Path : string.Empty;
            _owner = test != null ? test.Owner : string.Empty;
            _testDescription = test != null ? test.Description : string.Empty;
            _projectPath = string.Empty;
            AddStepDescriptions(test);
        }

        #endregion

        #region Properties

        public RunResult Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        [JsonProperty]
        public BrowserType Browser
        {
            get; set;
        }

        [JsonProperty]
        public ExecutionType ExeType
        {
            get { return _exeType; }
            set { _exeType = value; }
        }

        [JsonProperty]
        public int SeparatorLineCharCount
        {
            get { return _separatorLineCharCount; }
            set { _separatorLineCharCount = value; }
        }

        [JsonProperty]
        public string Message
        {
            get { return _perStepMessages.ToString(); }
            // Assigning Message appends the value as a new line instead of replacing the log, so
            // two assignments leave both texts in it.
            set { _perStepMessages.AppendLine(value); }
        }

        [JsonProperty]
        public string ScreenRecordingResultPath { get; set; }

        [JsonProperty]
        public string ScreenRecordingResultError { get; set; }

        [JsonProperty]
        public string ScreenRecordingResultCodec { get; set; }

        [JsonProperty]
        public long ScreenRecordingResultSize { get; set; }

        [JsonProperty]
        [JsonConverter(typeof(ProxyExecutionExceptionConverter))]
        [CanBeNull]
        public ExecutionException FailureException
        {
            get
            {
                // A result loaded by LoadFrom holds a proxy here. The first read replaces the
                // field with the concrete exception, so later reads skip this branch.
                if (failureException is IProxyClass)
                {
                    var handler = new ProxyHandler<ExecutionException>();
                    failureException = handler.DeserializeConcreteClass(failureException);
                }

                return failureException;
            }

            // Set directly by AddStepResult and AddDataIterationResult, which keep the first
            // failure and ignore later ones.
            internal set { failureException = value; }
        }

        [JsonProperty]
        public ResultType Result
        {
            get
            {
                // Reading Result can change it. For example, after Result = Pass is assigned while
                // the executed count is 0, the next read returns NotRun; only Fail is kept as
                // assigned.
                CalculateResult();
                return _result;
            }

            set { _result = value; }
        }

        [JsonProperty]
        public string TestId
        {
            get { return testId; }

            set { testId = value; }
        }

        [JsonProperty]
        public string TestName
        {
            get { return _testName; }
            set { _testName = value; }
        }

        [JsonProperty]
        public bool IsRerun
        {
            get { return isRerun; }
            set { isRerun = value; }
        }

        [JsonProperty]
        public string TestPath
        {
            get { return testPath; }
            set { testPath = value; }
        }

        [JsonProperty]
        public string TestOwner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        [JsonIgnore]
        public Guid Id { get; set; }

        [JsonProperty]
        public string TestDescription
        {
            get { return _testDescription; }
            set { _testDescription = value; }
        }

        [JsonProperty]
        public string ProjectPath
        {
            get { return _projectPath; }
            set { _projectPath = value; }
        }

        [JsonProperty]
        [JsonConverter(typeof(ProxyAutomationStepResultConverter))]
        public IList<AutomationStepResult> StepResults
        {
            get
            {
                // Fast path: when nothing in the list is a proxy, the stored list is returned as
                // is.
                if (_stepResults.All(result => !(result is IProxyClass)))
                {
                    return _stepResults;
                }

                var handler = new ProxyHandler<AutomationStepResult>();
                // The whole list is converted at once and the field is replaced, so the conversion
                // happens only on the first access after loading.
                _stepResults = handler.DeserializeConcreteClass(_stepResults);

                foreach (var stepResult in _stepResults)
                {
                    if (stepResult is TestAsStepResult t && t.TestResult != null)
                    {
                        // Nested results get this result's Parent, not this result itself, because
                        // the parent field is not serialized and must be restored after
                        // conversion.
                        t.TestResult.Parent = Parent;
                    }

                    if (stepResult is LogicalStepResult l && l.InnerResult != null)
                    {
                        l.InnerResult.Parent = Parent;
                    }
                }

                return _stepResults;
            }

            private set { _stepResults = value; }
        }

        public string FirstFailedStepComment
        {
            get
            {
                // Goes through StepResults, so this read also materializes any proxies. It returns
                // the comment of the first failed step in list order, or an empty string when no
                // step failed.
                if (StepResults == null || StepResults.Count == 0)
                {
                    return string.Empty;
                }

                foreach (var result in StepResults)
                {
                    if (result.ResultType == ResultType.Fail)
                    {
                        return result.UserComment;
                    }
                }

                return string.Empty;
            }
        }

        [JsonProperty]
        public IList<string> NotRunStepDescriptions
        {
            get { return _notRunStepDescriptions; }
            private set { _notRunStepDescriptions = value; }
        }

        [JsonProperty]
        public int TotalPassedSteps
        {
            get { return _totalNumberOfPassedSteps; }
            internal set { _totalNumberOfPassedSteps = value; }
        }

        [JsonProperty]
        public int ExecutingTestStepCount
        {
            get { return _executingTestStepCount; }
            internal set { _executingTestStepCount = value; }
        }

        [JsonProperty]
        public int TotalNumberOfNotRunSteps
        {
            get { return _totalNumberOfNotRunSteps; }
            internal set { _totalNumberOfNotRunSteps = value; }
        }

        [JsonProperty]
        public bool IsDataDrivenResult
        {
            get { return _isDataDrivenResult; }
            internal set { _isDataDrivenResult = value; }
        }

        [JsonProperty]
        [JsonConverter(typeof(ProxyDataIterationResultConverter))]
        public IList<DataIterationResult> DataIterationResults
        {
            get
            {
                // Same lazy conversion as StepResults; the converted items are wrapped in a new
                // ObservableCollection, and each iteration's inner result gets this Parent.
                if (_dataIterationsResults.All(result => !(result is IProxyClass)))
                {
                    return _dataIterationsResults;
                }

                var handler = new ProxyHandler<DataIterationResult>();
                _dataIterationsResults = new ObservableCollection<DataIterationResult>(handler.DeserializeConcreteClass(_dataIterationsResults));
                _dataIterationsResults.ForEach(x => x.Result.Parent = Parent);
                return _dataIterationsResults;
            }

            private set { _dataIterationsResults = value; }
        }

        [JsonProperty]
        public DateTime EndTime
        {
            get
            {
                // A never-set end time (DateTime.MinValue) is earlier than any real start, so it
                // reads back as StartTime. The clamp is also written to the field, which Duration
                // then sees.
                if (endTime < startTime)
                {
                    endTime = startTime;
                }

                return endTime;
            }

            internal set { endTime = value; }
        }

        [JsonProperty]
        public DateTime StartTime
        {
            get { return startTime; }
            internal set { startTime = value; }
        }

        public TimeSpan Duration
        {
            get
            {
                // Subtracts the raw fields, so it reflects the clamp above only after EndTime has
                // been read.
                return endTime - startTime;
            }
        }

        public int AllTestStepCount
        {
            get
            {
                // A data-driven result counts the steps of its iterations, each computed by the
                // same property.
                if (IsDataDrivenResult)
                {
                    int numberOfSteps = 0;
                    foreach (var iterationResult in DataIterationResults)
                    {
                        numberOfSteps += iterationResult.Result.AllTestStepCount;
                    }

                    return numberOfSteps;
                }
                else
                {
                    // Example: 3 executed steps, 1 NotRun step result, 2 leftover descriptions and
                    // a Pass result give 3 + 1 + 2 = 6. While the result is NotRun, the
                    // descriptions are left out.
                    int allTestStepCount = TotalNumberOfNotRunSteps;

                    // Reading Result here runs CalculateResult, so this check can itself update
                    // the stored result.
                    if (NotRunStepDescriptions != null && Result != ResultType.NotRun)
                    {
                        allTestStepCount += NotRunStepDescriptions.Count;
                    }

                    return ExecutingTestStepCount + allTestStepCount;
                }
            }
        }

        private bool isManual;

        public bool IsManualResult
        {
            get { return isManual; }
            set { isManual = value; }
        }

        [JsonProperty]
        public string ProfilerResultsPath
        {
            get { return _profilerResultsPath; }
            set { _profilerResultsPath = value; }
        }

        public Guid ProfilerResultsId
        {
            get { return _profilerResultsId; }
            set { _profilerResultsId = value; }
        }

        [JsonProperty]
        public Guid VersionGroupKey
        {
            get { return versionGroupKey; }
            set { versionGroupKey = value; }
        }

        [JsonProperty]
        public string CommitedBy
        {
            get { return commitedBy; }
            set { commitedBy = value; }
        }

        private bool hasWarnings;

        [JsonProperty]
        public bool HasWarnings
        {
            get { return hasWarnings; }
            set { hasWarnings = value; }
        }

        public float PercentComplete
        {
            get
            {
                if (AllTestStepCount == 0)
                {
                    return 0;
                }

                // The division is done in integers before the value becomes a float, so 1 of 3
                // steps gives 33, not 33.33.
                return ExecutingTestStepCount * 100 / AllTestStepCount;
            }
        }

        public ResultsFileXmlRoot PerfResult
        {
            get; set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Marks the result as data-driven, and a failed iteration makes the whole result Fail,
        /// keeping that iteration's exception if none is stored yet. The iteration's steps are
        /// re-added without per-step log lines, and its own log is appended once as a block.
        /// </summary>
        public void AddDataIterationResult(DataIterationResult result)
        {
            _dataIterationsResults.Add(result);

            _isDataDrivenResult = true;
            // Reading the iteration's Result runs its CalculateResult first.
            if (result.Result.Result == ResultType.Fail)
            {
                _result = ResultType.Fail;
                if (failureException == null)
                {
                    failureException = result.Result.FailureException;
                }
            }

            foreach (AutomationStepResult r in result.Result.StepResults)
            {
                AddStepResult(r, false);
            }

            _perStepMessages.Append(result.Result.Message);
        }

        /// <summary>
        /// Auto-Recording Feature: this method is necessary because we don't know if the last auto produced
        /// step result will be a single command or a composite result.
        /// </summary>
        public void RemoveLastStepResult()
        {
            // Removes only the list entry; the counters, the log text and any failure already
            // recorded by AddStepResult stay as they were.
            if (_stepResults.Count > 0)
            {
                _stepResults.RemoveAt(_stepResults.Count - 1);
            }
        }

        public void AddStepResult(AutomationStepResult stepResult)
        {
            // The public overload always writes the per-step log lines.
            AddStepResult(stepResult, true);
        }

        /*
         * Add step result to the list
         * 
         * */
        public void AddStepResult(AutomationStepResult stepResult, bool appendMessage)
        {
            // A step counts as executed only if it belongs to this test by id and has actually
            // run. The NotRun counter below is raised for any NotRun step, whatever its test id.
            bool done = stepResult.TestId.ToString().Equals(testId, StringComparison.OrdinalIgnoreCase)
                         && stepResult.ResultType != ResultType.NotRun;

            if (done)
            {
                _executingTestStepCount++;
            }

            if ((stepResult.ResultType == ResultType.Pass) && done)
            {
                _totalNumberOfPassedSteps++;
            }

            if (stepResult.ResultType == ResultType.NotRun)
            {
                _totalNumberOfNotRunSteps++;
            }

            if (appendMessage)
            {
                // Produces lines like 'date time' - 'Pass' : 3. Click; the timestamp uses local
                // time, while StartTime and EndTime are kept in UTC.
                var timeString = string.Format("'{0} {1}' - '{2}' : {3}. {4}",
                                       DateTime.Now.ToShortDateString(),
                                       DateTime.Now.ToLongTimeString(),
                                       stepResult.ResultType.ToString(),
                                       stepResult.Order,
                                       stepResult.StepDescription);

                _perStepMessages.AppendLine(timeString);

                /*
                 * If Result is a Logical step
                 * Also add from it the message it retrieved from
                 * its inner TestResult, which was generated by the
                 * test that was branched to.
                 *
                 * */
                if (stepResult is LogicalStepResult)
                {
                    var r = stepResult as LogicalStepResult;

                    // Only a passed logical step, meaning a branch was chosen, writes the branch
                    // header, the optional loop iteration, the logic details between separators,
                    // and the inner branch's log.
                    if (r.ResultType == ResultType.Pass)
                    {
                        StringBuilder message = new StringBuilder();
                        message.Append(string.Format("Logical step encountered. Executing branch => {0}", r.StepDescription));
                        if (r.IsLoop)
                        {
                            message.Append(string.Format(", Iteration ({0})", r.LoopIteration));
                        }

                        message.Append(":");

                        _perStepMessages.AppendLine(message.ToString());

                        if(!string.IsNullOrEmpty(r.LogicDetails))
                        {
                            AppendSeparatorLine();
                            _perStepMessages.AppendLine(r.LogicDetails);
                            AppendSeparatorLine();
                        }

                        TestResult res = r.InnerResult;

                        if (res != null)
                        {
                            _perStepMessages.AppendLine(res.Message);

                            // The logical step takes on its branch's outcome. A failed branch
                            // turns the step into Fail, and the failure block further down then
                            // marks this whole result as failed. This rewrite happens only when
                            // appendMessage is true.
                            stepResult.ResultType = res.Result;

                            // We need to undo the "increment" of totaPass by inner branch result
                            // in order to simplify styling results
                            if (res.Result == ResultType.Fail)
                            {
                                _totalNumberOfPassedSteps--;
                            }
                        }
                    }
                    else if (r.ResultType == ResultType.Fail)
                    {
                        // A failed logical step adds a fixed message through AppendMessage, so it
                        // carries its own timestamp.
                        AppendMessage("Unable to determine logical branch to go into. Unable to execute verification.");
                    }
                }
                else if (stepResult is TestAsStepResult)
                {
                    var r = (stepResult as TestAsStepResult).TestResult;

                    if (r != null)
                    {
                        // The nested test's log is framed by start and end markers, labelled with
                        // its path when it has one.
                        if (string.IsNullOrEmpty(r.TestPath))
                        {
                            _perStepMessages.AppendLine();
                            _perStepMessages.AppendLine(">>> Step log starts:");
                            _perStepMessages.AppendLine();
                            _perStepMessages.AppendLine(r.Message);
                            _perStepMessages.AppendLine("<<< Step log ends.");
                            _perStepMessages.AppendLine();
                        }
                        else
                        {
                            _perStepMessages.AppendLine();
                            _perStepMessages.AppendLine(">>> Test-as-Step '" + r.TestPath + "' log starts:");
                            _perStepMessages.AppendLine();
                            _perStepMessages.AppendLine(r.Message);
                            _perStepMessages.AppendLine("<<< Test-as-Step '" + r.TestPath + "' log ends.");
                            _perStepMessages.AppendLine();
                        }

                        // Warnings in a nested test mark this result as having warnings too.
                        if(r.hasWarnings)
                        {
                            hasWarnings = true;
                        }
                    }
                }
            }

            // Any failed step makes the whole result Fail whether or not messages are written, and
            // only the first failing step's exception is kept.
            if (stepResult.ResultType == ResultType.Fail)
            {
                _result = ResultType.Fail;

                if (failureException == null)
                {
                    failureException = stepResult.Exception;
                }

                if (appendMessage)
                {
                    // Test-as-step results skip this failure block because their nested log was
                    // already appended above; the inner exception below is still written for every
                    // step type.
                    if (!(stepResult is TestAsStepResult) && stepResult.Exception != null)
                    {
                        AppendSeparatorLine();
                        _perStepMessages.AppendLine("Failure Information: ");
                        AppendSeparatorLine('~', 15);
                        _perStepMessages.AppendLine(stepResult.Exception.FriendlyMessage());
                    }

                    if (stepResult.Exception != null && stepResult.Exception.InnerException != null)
                    {
                        _perStepMessages.AppendLine("InnerException:");
                        _perStepMessages.AppendLine(stepResult.Exception.InnerException.ToString());
                    }

                    AppendSeparatorLine();

                    // The step's configured on-error text is written after the failure details,
                    // with a closing separator.
                    if (!string.IsNullOrEmpty(stepResult.LogMessageOnError))
                    {
                        _perStepMessages.AppendLine(string.Format("On Failure Message: {0}", stepResult.LogMessageOnError));
                        AppendSeparatorLine();
                    }
                }
            }

            if (stepResult.Warnings != null && stepResult.Warnings.Count > 0)
            {
                hasWarnings = true;
                foreach (Warning warning in stepResult.Warnings)
                {
                    // Every newline in a warning becomes a newline plus a tab, so continuation
                    // lines stay indented under their Warning entry.
                    var formated = warning.Message.Replace("\n", "\n\t");
                    _perStepMessages.AppendLine("\tWarning: " + formated);
                }
            }

            // The back-reference is set before the step is stored and before the event fires, so
            // event handlers can reach this result.
            stepResult.ParentTestResult = this;

            _stepResults.Add(stepResult);

            // The event fires for every call, including the silent re-adds from
            // RecalculateStepResults and AddDataIterationResult.
            ExecutionEventsManager.FireStepCompleted(stepResult);
        }

        public void AppendMessage(string message)
        {
            // An empty log starts with a separator line before the first timestamped entry.
            if (_perStepMessages.Length == 0)
            {
                AppendSeparatorLine();
            }

            message = string.Format("'{0} {1}' - {2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message);

            _perStepMessages.AppendLine(message);
        }

        public void AppendSeparatorLine(char repeatChar, int count)
        {
            // Padding an empty string gives a run of count copies of the character; a count of 0
            // writes an empty line.
            _perStepMessages.AppendLine(string.Empty.PadLeft(count, repeatChar));
        }

        public void AppendSeparatorLine()
        {
            AppendSeparatorLine('-', _separatorLineCharCount);
        }

        /// <summary>
        /// Pass false to keep the stored end time, for example when recalculating a result that was
        /// loaded rather than executed. Each call appends another summary block.
        /// </summary>
        public void AppendOverallResult(bool isExecution = true)
        {
            if (isExecution)
            {
                // The end time must be set before Duration is read on the next line, or the logged
                // duration would use the old value.
                endTime = DateTime.UtcNow;
            }

            var time = Duration;
            AppendSeparatorLine();
            AppendMessage("Overall Result: " + Result.ToString());
            AppendMessage(LogDuration(time));
            AppendSeparatorLine();

            // The overall result is also placed at the top of the log so it can be read without
            // scrolling to the summary.
            PrependMessage(string.Format("Overall Result: {0}\r\n", Result.ToString()));

            // Runs last, after _stepResults holds every step that executed.
            RemoveExecutedStepDescriptions();
        }

        public void PrependMessage(string message)
        {
            // The index becomes the length of the message just inserted, not a running total.
            // "Overall Result: Pass\r\n" inserted at 0 sets it to 22, so the next prepend lands
            // right after that line.
            _perStepMessages.Insert(lastPrependIndex, message);
            lastPrependIndex = message.Length;
        }

        /// <summary>
        /// For failed, non-manual steps, test-as-step and logical results recurse into their nested
        /// results, and plain steps save resources only when they have no image yet. In a manual
        /// result, the other steps are saved directly. The path may be null.
        /// </summary>
        public void PersistTestFailureResourcesOnDisk([CanBeNull]string projectResultsPath, string resourceFolder)
        {
            foreach (AutomationStepResult stepResult in StepResults)
            {
                if (stepResult.ResultType == ResultType.Fail && !stepResult.IsManual)
                {
                    if (stepResult is TestAsStepResult)
                    {
                        (stepResult as TestAsStepResult).TestResult.PersistTestFailureResourcesOnDisk(projectResultsPath, resourceFolder);
                    }
                    else if (stepResult is LogicalStepResult)
                    {
                        (stepResult as LogicalStepResult).InnerResult?.PersistTestFailureResourcesOnDisk(projectResultsPath, resourceFolder);
                    }
                    else if (!stepResult.HasImage)
                    {
                        stepResult.PersistStepFailureResourcesOnDisk(projectResultsPath, resourceFolder);
                    }
                }
                else if (IsManualResult)
                {
                    stepResult.PersistStepFailureResourcesOnDisk(projectResultsPath, resourceFolder);
                }
            }
        }

        public void SetStartTime()
        {
            // Overwrites the start time taken in the constructor, so the run duration is measured
            // from here.
            startTime = DateTime.UtcNow;
        }

        public void RecalculateStepResults(bool isExecution = true)
        {
            // Works on a copy, because AddStepResult writes back into the list being cleared.
            List<AutomationStepResult> results = new List<AutomationStepResult>();
            results.AddRange(StepResults);
            // StepResults has already been materialized, so this clears the same list that
            // AddStepResult appends to.
            StepResults.Clear();
            _totalNumberOfNotRunSteps = 0;
            _totalNumberOfPassedSteps = 0;
            _executingTestStepCount = 0;

            // The outcome is rebuilt from scratch: Fail if any step failed, NotRun if every step
            // was NotRun (an empty list counts as all NotRun), otherwise Pass. The stored failure
            // exception and warning flag are kept.
            bool atLeastOneFailed = false;
            bool allNotRun = true;

            results.ForEach(x =>
                                {
                                    // Re-added without log lines, so only the counters are
                                    // rebuilt. A logical step keeps its current type, because the
                                    // branch-result rewrite runs only when messages are written.
                                    AddStepResult(x, false);

                                    if (x.ResultType == ResultType.Fail)
                                    {
                                        atLeastOneFailed = true;
                                    }

                                    if (x.ResultType != ResultType.NotRun)
                                    {
                                        allNotRun = false;
                                    }
                                });

            if (atLeastOneFailed)
            {
                _result = ResultType.Fail;
            }
            else if (allNotRun)
            {
                _result = ResultType.NotRun;
            }
            else
            {
                _result = ResultType.Pass;
            }

            // The existing log is not cleared, so the new summary is appended after any earlier
            // text.
            AppendOverallResult(isExecution);
        }

        /// <summary>
        /// Generates a result <see cref="RunResult"/> and saves it to a result file.
        /// </summary>
        public bool ExportToResultFile(string path, string name)
        {
            try
            {
                // The new run contains only this result, gets a fresh Id, and has its summary
                // generated before it is saved.
                RunResult runResult = new RunResult(name);
                runResult.TestResults.Add(this);
                runResult.StartTime = StartTime;
                runResult.EndTime = DateTime.Equals(EndTime, DateTime.MinValue)
                    ? DateTime.UtcNow
                    : EndTime;
                runResult.Id = Guid.NewGuid();
                runResult.GenerateResultSummary();

                runResult.SaveToResultFile(path, true);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure while building or saving is reported to the execution trace and
                // turned into a false return value.
                TraceInfo.Execution.ReportException(ex);
                return false;
            }
        }

        #endregion

        #region Private Methods

        private void CalculateResult()
        {
            // Fail is sticky, so the stored value is overwritten only when it is not Fail.
            if (_result != ResultType.Fail) // Failed already
            {
                // Example: two executed, passing steps give Pass; a result whose steps were all
                // NotRun has an executed count of 0 and gives NotRun.
                if (_executingTestStepCount == 0)
                {
                    _result = ResultType.NotRun;
                }
                else
                {
                    _result = ResultType.Pass;
                }
            }
        }

        private string LogDuration(TimeSpan elapsedTime)
        {
            // Only the Hours, Minutes, Seconds and Milliseconds components are printed. For
            // example, 1 h 2 min 3.5 s gives "Duration: [1 hours: 2 min: 3 sec: 500 msec]".
            string rtStr = string.Format("{0} min: {1} sec: {2} msec",
                elapsedTime.Minutes, elapsedTime.Seconds, elapsedTime.Milliseconds);

            if (elapsedTime.Hours > 0)
            {
                rtStr = string.Format("{0} hours: {1}", elapsedTime.Hours, rtStr);
            }
            return string.Format("Duration: [{0}]", rtStr);
        }

        private void AddStepDescriptions(Test test)
        {
            if (test == null)
            {
                return;
            }

            // One description is added per step, in the test's step order, so positions line up
            // with the step results.
            foreach (AutomationStep stepDescription in test.Steps)
            {
                _notRunStepDescriptions.Add(stepDescription.Description);
            }
        }

        private void RemoveExecutedStepDescriptions()
        {
            // Assumes the first N descriptions belong to the N stored step results. When there are
            // more results than descriptions, as with two data iterations of 5 steps (10 results
            // against 5 descriptions), the list is emptied.
            if (_notRunStepDescriptions.Count < _stepResults.Count)
            {
                _notRunStepDescriptions.Clear();

                return;
            }

            // Removes from the front N times; with 5 descriptions and 3 results, the last 2
            // descriptions remain as the not-run steps.
            for (int i = 0; i < _stepResults.Count; i++)
            {
                _notRunStepDescriptions.RemoveAt(0);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Element names read by LoadFrom. The StartTime key is stored as spelled here, and
        /// LoadFrom looks up whatever string each constant holds, so editing one changes which
        /// element is read.
        /// </summary>
        protected class XmlDataKeys
        {
            public const string TestId = "TestId";
            public const string TestName = "TestName";
            public const string TestPath = "TestPath";
            public const string TestOwner = "TestOwner";
            public const string TestDescription = "TestDescription";
            public const string ProjectPath = "ProjectPath";
            public const string ResultType = "ResultType";
            public const string AutomationStepResults = "AutomationStepResults";
            public const string NotRunStepDescriptions = "NotRunStepDescriptions";
            public const string PerStepMessages = "PerStepMessages";

            public const string TotalNumberOfPassedSteps = "TotalNumberOfPassedSteps";
            public const string ExecutingTestStepCount = "ExecutingTestStepCount";
            public const string TotalNumberOfNotRunSteps = "TotalNumberOfNotRunSteps";
            public const string IsDataDrivenResult = "IsDataDrivenResult";
            public const string SeparatorLineCharCount = "SeparatorLineCharCount";
            public const string DataIterationResults = "DataIterationResults";
            public const string ExecutionType = "ExecutionType";
            public const string FailureException = "FailureException";

            public const string EndTime = "EndTime";
            public const string StartTime = "StarTime";

            public const string ProfilerResultsPath = "ProfilerResultsPath";
            public const string VersionGroupKey = "VersionGroupKey";

            public const string CommitedBy = "CommitedBy";

            public const string IsRerun = "IsRerun";
        }

        #region IXmlPersistable Members

        public string RootName
        {
            // Name of the XML root element for this result.
            get { return "WebAiiTestResult"; }
        }

        /// <summary>
        /// Built from the shared designer version constant, so every instance reports the same
        /// version.
        /// </summary>
        public Version CurrentVersion =>
            new Version(DesignerVersion);

        public void SaveTo(XmlStoreNode store)
        {
            // Writing to XML is refused; only LoadFrom (reading) is supported.
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        /// <summary>
        /// Deserializes the class from an xml node.
        /// </summary>
        /// <param name="store">Xml node (linked to an xml document) where the data for this class resides.</param>
        public virtual void LoadFrom(XmlStoreNode store)
        {
            // The failure exception stays a lazy proxy tied to this store node; the
            // FailureException getter converts it on first read.
            failureException = new ProxyExecutionException
            {
                XmlStoreNode = store,
                XmlLabel = "FailureException"
            };

            _stepResults = store.GetValue<List<AutomationStepResult>>(XmlDataKeys.AutomationStepResults).ToList();
            // Iterations are read as proxies and tagged with the store and label, so the
            // DataIterationResults getter can convert them later.
            _dataIterationsResults = store.GetValue<List<ProxyDataIterationResult>>(XmlDataKeys.DataIterationResults).Cast<DataIterationResult>().ToList();
            _dataIterationsResults.OfType<IProxyClass>().ForEach(proxy =>
            {
                proxy.XmlStoreNode = store;
                proxy.XmlLabel = XmlDataKeys.DataIterationResults;
            });

            _result = store.GetValue<ResultType>(XmlDataKeys.ResultType);
            _executingTestStepCount = store.GetValue<int>(XmlDataKeys.ExecutingTestStepCount);
            testId = store.GetValue<string>(XmlDataKeys.TestId);
            _testName = store.GetValue<string>(XmlDataKeys.TestName);
            isRerun = store.GetValue<bool>(XmlDataKeys.IsRerun);
            testPath = store.GetValue<string>(XmlDataKeys.TestPath);
            _owner = store.GetValue<string>(XmlDataKeys.TestOwner);
            _testDescription = store.GetValue<string>(XmlDataKeys.TestDescription);
            _projectPath = store.GetValue<string>(XmlDataKeys.ProjectPath);

            // Some elements are read only when the file's Version attribute is at least a given
            // version. For older files the fields keep the values set by the constructor, such as
            // the empty description list.
            Version v1 = new Version("2010.2.924.0");
            Version resultV = new Version(store.GetAttribute<string>("Version"));

            if (resultV.CompareTo(v1) >= 0)
            {
                _notRunStepDescriptions = store.GetValue<List<string>>(XmlDataKeys.NotRunStepDescriptions);
            }

            _perStepMessages = new StringBuilder(store.GetValue<string>(XmlDataKeys.PerStepMessages));
            _totalNumberOfPassedSteps = store.GetValue<int>(XmlDataKeys.TotalNumberOfPassedSteps);
            _totalNumberOfNotRunSteps = store.GetValue<int>(XmlDataKeys.TotalNumberOfNotRunSteps);
            _isDataDrivenResult = store.GetValue<bool>(XmlDataKeys.IsDataDrivenResult);
            _separatorLineCharCount = store.GetValue<int>(XmlDataKeys.SeparatorLineCharCount);

            _exeType = store.GetValue<ExecutionType>(XmlDataKeys.ExecutionType);
            endTime = store.GetValue<DateTime>(XmlDataKeys.EndTime);
            _profilerResultsPath = store.GetValue<string>(XmlDataKeys.ProfilerResultsPath);

            // When the version check fails, startTime keeps the time taken when this instance was
            // constructed.
            Version v2 = new Version("2010.2.915.0");
            if (resultV.CompareTo(v2) >= 0)
            {
                startTime = store.GetValue<DateTime>(XmlDataKeys.StartTime);
            }

            commitedBy = store.GetValue<string>(XmlDataKeys.CommitedBy);

            string verKey = store.GetValue<string>(XmlDataKeys.VersionGroupKey);
            // A missing or empty key gets a new Guid, so every loaded result has a non-empty key.
            if (!string.IsNullOrEmpty(verKey))
            {
                versionGroupKey = new Guid(verKey);
            }
            else
            {
                versionGroupKey = Guid.NewGuid();
            }
        }

        public XmlBlob XmlBlob { get; set; }

        #endregion

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Marked non-serialized so subscribers are not carried along with a serialized result.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected internal virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// The setters and AddStepResult raise no change notifications, so bound views pick up new
        /// counter and progress values only when this method or OnPropertyChanged is called.
        /// </summary>
        internal void UpdateCounters()
        {
            OnPropertyChanged(nameof(AllTestStepCount));
            OnPropertyChanged(nameof(ExecutingTestStepCount));
            OnPropertyChanged(nameof(PercentComplete));
        }

        internal void Release()
        {
            // Iterates the raw field, so this loop does not trigger proxy conversion.
            foreach (var stepResult in _stepResults)
            {
                stepResult.Release();
            }
            
            // Reading FailureException, StepResults and DataIterationResults runs their getters,
            // which convert any proxies through ProxyHandler before the IProxyClass checks run.
            // Clearing XmlStoreNode drops a proxy's link to the loaded XML node.
            if (FailureException is IProxyClass x)
            {
                x.XmlStoreNode = null;
            }

            StepResults.OfType<IProxyClass>().ForEach(proxy =>
            {
                proxy.XmlStoreNode = null;
            });

            DataIterationResults.OfType<IProxyClass>().ForEach(proxy =>
            {
                proxy.XmlStoreNode = null;
            });
        }
    }
}
