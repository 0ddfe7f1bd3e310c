/*
 * Serves as the base class for coded test steps, giving them shortcuts into the running test's
 * execution engine. Initialize takes an ExecutionContext and stores its engine, its test and a new
 * TestData wrapper. Every browser, wait, log and manager property then reads through that stored
 * engine on each access, so Initialize must run before any of them is used. ExecuteTest runs
 * another test in the current context and collects each run as a numbered step in a lazily created
 * CodedTestResult. ExecuteApiTest hands a relative path and optional name/value variables to a new
 * API test executor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Wpf;
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Execution.ApiTestingExecution;

namespace ArtOfTest.WebAii.Design
{
    public abstract class BaseWebAiiTest
    {
        #region Fields (5)

        /// <summary>
        /// Set only by Initialize; until then every property that reads through it fails with a
        /// NullReferenceException.
        /// </summary>
        IExecutionEngine _ee;
        Test _testCase;
        TestData _data;
        TestResult _codedTestResult;
        int _codedStepOrder;

        #endregion Fields

        #region Properties (7)

        /// <summary>
        /// Not cached: each read goes back to the manager, so after the active browser changes,
        /// Find and Actions follow the new one.
        /// </summary>
        public Browser ActiveBrowser => _ee.ExecutionContext.Manager.ActiveBrowser;

        public WpfApplication ActiveApplication => _ee.ExecutionContext.Manager.ActiveApplication;
        public Find Find
        {
            get
            {
                return ActiveBrowser.Find;
            }
        }

        public Actions Actions
        {
            get
            {
                return ActiveBrowser.Actions;
            }
        }

        public WaitSync Wait
        {
            get
            {
                return _ee.ExecutionContext.Manager.Wait;
            }
        }

        /// <summary>
        /// Unlike the other forwarding properties, this one checks for a missing engine and throws
        /// with an explanatory message.
        /// </summary>
        public ExecutionContext ExecutionContext
        {
            get
            {
                if (_ee != null)
                {
                    return _ee.ExecutionContext;
                }
                else
                {
                    throw new NullReferenceException("The ExecutionContext is null. Initialize has not been called yet or it failed.");
                }
            }
        }

        public Log Log
        {
            get
            {
                return _ee.ExecutionContext.Manager.Log;
            }
        }

        public TestData Data
        {
            get
            {
                return _data;
            }
        }

        public Manager Manager
        {
            get
            {
                return _ee.ExecutionContext.Manager;
            }
        }

        #endregion Properties

        /// <summary>
        /// Stays null until the first ExecuteTest call creates it; only internal code can replace
        /// it.
        /// </summary>
        public TestResult CodedTestResult { get { return _codedTestResult; } internal set { _codedTestResult = value; } }

        #region Methods (8)

        // Public Methods (6)

        public BaseWebAiiTest()
        {
        }

        public virtual void OnBeforeTestStarted(BeforeTestStartedArgs args)
        {

        }

        public virtual void OnAfterTestCompleted(TestResult result)
        {

        }

        /// <summary>
        /// Calling this again replaces the engine and test and builds a fresh TestData, so data
        /// reads follow the new context.
        /// </summary>
        internal void Initialize(ExecutionContext context)
        {
            _ee = context.ExecutionEngine;
            _testCase = context.Test;
            _data = new TestData(context);
        }

        public virtual void CleanUp()
        {

        }

        #region Browser Data Extraction

        /// <summary>
        /// Reads the same static extraction store that the TestData string indexer falls back to,
        /// so values stored here can also be read through Data[name].
        /// </summary>
        public object GetExtractedValue(string dataBindVariableName)
        {
            return ExtractionDataStore.GetValue(dataBindVariableName);
        }

        public void SetExtractedValue(string dataBindVariableName, object value)
        {
            ExtractionDataStore.SetValue(dataBindVariableName, value);
        }

        #endregion // Browser Data Extraction

        /// <summary>
        /// Execute a web test from another test. Results are concatenated into this tests
        /// </summary>
        /// <param name="relativeTestPath">Test path relative to the root of the project file</param>
        public void ExecuteTest(string relativeTestPath)
        {
            // The flag is set before the nested run starts, so the engine treats that run as a
            // step of the current test.
            ExecutionContext.ExecutingTestAsStep = true;
            TestResult originalResult = ExecutionEngine.ExecuteTestInCurrentContext(relativeTestPath);

            // The first nested run creates the aggregate result and starts numbering at 1; three
            // calls give steps ordered 1, 2 and 3.
            if (_codedTestResult == null)
            {
                _codedStepOrder = 1;
                _codedTestResult = new TestResult();
            }

            // Add the results
            TestAsStepResult codedTestAsStepResult = new TestAsStepResult(originalResult);
            codedTestAsStepResult.TestId = originalResult.TestId;
            codedTestAsStepResult.Order = _codedStepOrder;
            codedTestAsStepResult.StepDescription = string.Format("Execute test '{0}'", originalResult.TestPath);

            // The counter advances only after the current step has taken its number, which keeps
            // the order values gapless.
            _codedStepOrder++;

            _codedTestResult.AddStepResult(codedTestAsStepResult);

            _codedTestResult.ExecutingTestStepCount++;

            // The aggregate's Result is checked after the step is added, and a failure is raised
            // as an exception carrying the current step's description and the stored failure.
            if (_codedTestResult.Result == ResultType.Fail)
            {
                throw new System.ExecutionEngineException(ExecutionContext.CurrentStep.CustomOrNormalDescription, _codedTestResult.FailureException);
            }
        }

        /// <summary>
        /// Executes an API test from the Coded Test.
        /// </summary>
        /// <param name="relativeTestPath">The relative test path. D:\Project\Tests\ApiTests\api1.wapitest -> Tests\ApiTests\api1.wapitest</param>
        /// <param name="variables">The dictionary contaiing variables and their values</param>
        public void ExecuteApiTest(string relativeTestPath, IList<KeyValuePair<string, string>> variables = null)
        {
            // A new executor and variable store are made on each call, so no variables carry over
            // between API runs started from here.
            var apiExecutor = new ApiTestExecutor(Log, new VariableStore(Log));
            var declaredVariables = new List<IntrinsicTranslators.Descriptors.Variable>();
            // A null or empty list still reaches Execute, as an empty declared-variable list.
            if (variables != null && variables.Count != 0)
            {
                foreach (var variable in variables)
                {
                    declaredVariables.Add(new IntrinsicTranslators.Descriptors.Variable
                    {
                        Name = variable.Key,
                        Value = variable.Value
                    });
                }
            }
            apiExecutor.Execute(relativeTestPath, declaredVariables);
        }

        #endregion Methods

        #region Nested Classes (1)

        /// <summary>
        /// Holds the context rather than a row, so each read sees the context's current data row
        /// and iteration.
        /// </summary>
        public class TestData
        {
            #region Fields (1)

            ExecutionContext _context;

            #endregion Fields

            #region Constructors (1)

            internal TestData(ExecutionContext context)
            {
                _context = context;
            }

            #endregion Constructors

            #region Indexers (2)

            /// <summary>
            /// When a data source is bound and the row has the named column, the cell is returned
            /// as a string. Otherwise the extraction store value is returned as stored, so a coded
            /// step with no data still works.
            /// </summary>
            public object this[string column]
            {
                get
                {
                    // Check if any data exists at all - do not use if no data exists since this may be part of a codedStep
                    if (_context.DataSource != null)
                    {
                        // If it is part of the data, return data
                        if (_context.CurrentDataRow.Table.Columns.Contains(column))
                        {
                            return _context.CurrentDataRow[column].ToString();
                        }
                    }

                    // If the column is not found in the DataRow, then it is a generic column
                    // that does not belong to the datasource - get it from the extraction data store					
                    return ExtractionDataStore.GetValue(column);
                }
            }

            /// <summary>
            /// Reads the current row by position with no data-source check, and always returns the
            /// cell's string form.
            /// </summary>
            public object this[int column]
            {
                get
                {
                    return _context.CurrentDataRow[column].ToString();
                }
            }

            #endregion Indexers
            public int IterationIndex
            {
                get
                {
                    return _context.CurrentIterationIndex;
                }
            }
        }

        #endregion Nested Classes
    }
}
