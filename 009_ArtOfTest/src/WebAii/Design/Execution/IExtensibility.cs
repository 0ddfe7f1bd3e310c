using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Represents an execution extension for Canvas.
    /// This is a new programming storage model for 
    /// Execution Engine extensions in Canvas 1.7, NOT compatible 
    /// with previous versions and in previous versions of the 
    /// Execution engine. See related article.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use this interface to implement an execution extension
    /// to customize execution behavior and examine execution
    /// results of tests/test lists executed with the Execution 
    /// Engine.</para>
    /// <para>
    /// To apply your execution extension to a Test/TestList, 
    /// simply use this overloaded method <see cref="TestStudioEngine.RegisterExtension(IExecutionExtension) "/> for Test
    /// and Test List execution respectively to apply your 
    /// extension to the Execution of the particular test or 
    /// test list. Note: Using this interface, means that during
    /// execution your implementation will be called 
    /// on a different thread than the main thread, so assume 
    /// multi-threading.
    /// </para>
    /// </remarks>
    public interface IExecutionExtension : ITestListExecutionExtension
    {
        /// <summary>Called when a step within the test fails.</summary>
        /// <param name="executionContext">The same ExecutionContext passed to all BeforeActions and AfterActions.</param>
        /// <param name="stepResult">The result from the step that failed.</param>
        void OnStepFailure(ExecutionContext executionContext, AutomationStepResult stepResult);
        
        /// <summary>Called before the Execution Engine starts executing the Test.</summary>
        /// <param name="executionContext">The same ExecutionContext passed to all BeforeActions and AfterActions.</param>
        /// <param name="test">Provides access to the Test object to allow you to analyze the 
        /// Test, such as the steps, test extraction settings, etc.</param>
        void OnBeforeTestStarted(ExecutionContext executionContext, Test test);
        
        /// <summary>Called after the Execution Engine is done executing the Test.</summary>
        /// <param name="executionContext">The same ExecutionContext passed to all BeforeActions and AfterActions.</param>
        /// <param name="result">Provides access to the result of the Test after its execution. This allows you to get 
        /// access to all data gathered during execution, such as step results, data record, etc.</param>
        void OnAfterTestCompleted(ExecutionContext executionContext, TestResult result);

        /// <summary>
        /// Called when the finer schedular is initializing the data source for iterations.
        /// Returns an internally loaded data table containing data source rows. 
        /// </summary>
        /// <returns>A DataTable</returns>
        System.Data.DataTable OnInitializeDataSource(ExecutionContext executionContext);
    }

    /// <summary>
    /// This interface should be implemented by all classes, attributes that are marked
    /// with the executiion extension attribute. This interface should be used to provide the importer
    /// exported Type.
    /// </summary>
    public interface ITestListExecutionExtension
    {
        /// <summary>
        /// The extensions will be called on before the execution of the test list is. This is provided so that extension
        /// could iterate over the tests in the list and could modify them before their execution.
        /// </summary>
        /// <param name="list">Instance of the test list</param>
        void OnBeforeTestListStarted(TestList list);

        /// <summary>
        /// This method is called after the execution of the test list is completed. This method could be used
        /// to access the test results of the test list before the result is processed and returned.
        /// </summary>
        /// <param name="result">Result of the test list execution</param>
        void OnAfterTestListCompleted(RunResult result);
    }
}
