/*
 * Holds the stored result of one test: identifying Guids, names and paths, step counters, start
 * and end times, two short-coded type fields, a link to its owning RunResultDB, and several child
 * result lists. Scalar values sit in plain fields behind get/set properties that do no validation.
 * Each child list is created with the object and exposed without a setter, so callers fill it in
 * place. Nothing in the class keeps the fields consistent with one another; that is left to the
 * code that fills it.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    /// <summary>
    /// Every public member is virtual, so a subclass can override any accessor without changing
    /// callers.
    /// </summary>
    public class TestResultDB
    {
        private Guid testId;
        private string testName;
        private string testPath;
        private string projectPath;
        private string perStepMessage;
        /// <summary>
        /// The step counters are stored numbers, not computed from StepResults or
        /// NotRunStepDescriptionsDBs, and any int, including a negative one, is accepted.
        /// </summary>
        private int totalNumberOfPassedSteps;
        private int executingTestStepCount;
        private int totalNumberOfNotRunSteps;
        private int separatorLineCount;
        private bool isDataDrivenResult;
        /// <summary>
        /// Until set, both times keep default(DateTime), and nothing checks that EndTime falls
        /// after StartTime.
        /// </summary>
        private DateTime endTime;
        private DateTime startTime;
        /// <summary>
        /// These are raw short codes, and the class attaches no meaning or allowed range to them.
        /// </summary>
        private short executionType;
        private short resultType;
        private Guid testResultId;
        /// <summary>
        /// This is null until assigned, and setting it does not add this result to any collection
        /// on the run.
        /// </summary>
        private RunResultDB runResultDB;

        /// <summary>
        /// This constructor leaves every scalar at its type default, while the lists come from
        /// their field initializers.
        /// </summary>
        public TestResultDB() { }

        public virtual Guid TestId
        {
            get { return testId; }
            set { testId = value; }
        }

        public virtual string TestName
        {
            get { return testName; }
            set { testName = value; }
        }

        public virtual string TestPath
        {
            get { return testPath; }
            set { testPath = value; }
        }

        public virtual string ProjectPath
        {
            get { return projectPath; }
            set { projectPath = value; }
        }

        public virtual string PerStepMessage
        {
            get { return perStepMessage; }
            set { perStepMessage = value; }
        }

        public virtual int TotalNumberOfPassedSteps
        {
            get { return totalNumberOfPassedSteps; }
            set { totalNumberOfPassedSteps = value; }
        }

        public virtual int ExecutingTestStepCount
        {
            get { return executingTestStepCount; }
            set { executingTestStepCount = value; }
        }

        public virtual int TotalNumberOfNotRunSteps
        {
            get { return totalNumberOfNotRunSteps; }
            set { totalNumberOfNotRunSteps = value; }
        }

        public virtual int SeparatorLineCount
        {
            get { return separatorLineCount; }
            set { separatorLineCount = value; }
        }

        public virtual bool IsDataDrivenResult
        {
            get { return isDataDrivenResult; }
            set { isDataDrivenResult = value; }
        }

        public virtual DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public virtual DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public virtual short ExecutionType
        {
            get { return executionType; }
            set { executionType = value; }
        }

        public virtual short ResultType
        {
            get { return resultType; }
            set { resultType = value; }
        }

        public virtual Guid TestResultId
        {
            get { return testResultId; }
            set { testResultId = value; }
        }

        public virtual RunResultDB RunResultDB
        {
            get { return runResultDB; }
            set { runResultDB = value; }
        }

        /// <summary>
        /// Each list is allocated when the object is constructed and has no setter. It is never
        /// null on a new instance and can only be changed by clearing and refilling it.
        /// </summary>
        private IList<AutomationStepResultDB> stepResults = new List<AutomationStepResultDB>();
        public virtual IList<AutomationStepResultDB> StepResults
        {
            get { return stepResults; }
        }

        private IList<DataIterationResultDB> dataIterationResultDBs = new List<DataIterationResultDB>();
        public virtual IList<DataIterationResultDB> DataIterationResultDBs
        {
            get { return dataIterationResultDBs; }
        }

        private IList<NotRunStepDescriptionsDB> notRunStepDescriptionsDBs = new List<NotRunStepDescriptionsDB>();
        public virtual IList<NotRunStepDescriptionsDB> NotRunStepDescriptionsDBs
        {
            get { return notRunStepDescriptionsDBs; }
        }

        /// <summary>
        /// This is a separate list from DataIterationResultDBs, so items added to one do not appear
        /// in the other.
        /// </summary>
        private IList<DataIterationResultDB> dataIterationResultDBs1 = new List<DataIterationResultDB>();
        public virtual IList<DataIterationResultDB> DataIterationResultDBs1
        {
            get { return dataIterationResultDBs1; }
        }

        private IList<LogicalStepResultDB> logicalStepResultDBs = new List<LogicalStepResultDB>();
        public virtual IList<LogicalStepResultDB> LogicalStepResultDBs
        {
            get { return logicalStepResultDBs; }
        }

        /// <summary>
        /// This is a separate list from LogicalStepResultDBs, and neither list is synchronized with
        /// the other.
        /// </summary>
        private IList<LogicalStepResultDB> logicalStepResultDBs1 = new List<LogicalStepResultDB>();
        public virtual IList<LogicalStepResultDB> LogicalStepResultDBs1
        {
            get { return logicalStepResultDBs1; }
        }

        private IList<TestAsStepResultDB> testAsStepResultDBs = new List<TestAsStepResultDB>();
        public virtual IList<TestAsStepResultDB> TestAsStepResultDBs
        {
            get { return testAsStepResultDBs; }
        }
    }
}
