using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Holds the execution extensions of a run: those found in the plugins folder (classes that
    /// implement ITestListExecutionExtension or IExecutionExtension) and the internal ones the run adds
    /// (the bug tracking extension), and calls each of them at the points of a run.
    /// </summary>
    internal class ExtensionsManager
    {
        private static ExtensionsManager s_current;
        private static readonly object s_lock = new object();

        private readonly List<ITestListExecutionExtension> _extensions;

        private ExtensionsManager(DirectoryInfo pluginsFolder)
        {
            _extensions = pluginsFolder == null
                ? new List<ITestListExecutionExtension>()
                : new List<ITestListExecutionExtension>(Utils.InstantiatePlugins<ITestListExecutionExtension>(pluginsFolder));
        }

        /// <summary>
        /// The manager of this application domain; the plugins folder is searched the first time.
        /// </summary>
        public static ExtensionsManager Current
        {
            get
            {
                lock (s_lock)
                {
                    if (s_current == null)
                    {
                        s_current = new ExtensionsManager(Utils.GetPluginsFolder());
                    }
                    return s_current;
                }
            }
        }

        /// <summary>
        /// The result an extension published for the test that ran last (it replaces the
        /// engine's); none until an extension sets it for the current test.
        /// </summary>
        public TestResult CurrentTestResult { get; set; }

        public bool ContainsType(Type extensionType)
        {
            return _extensions.Any(e => e.GetType() == extensionType);
        }

        public void AddInternalExtension(ITestListExecutionExtension extension)
        {
            _extensions.Add(extension);
        }

        private IEnumerable<IExecutionExtension> TestExtensions
        {
            get { return _extensions.OfType<IExecutionExtension>().ToList(); }
        }

        public void OnBeforeTestListStarted(TestList list)
        {
            foreach (var extension in _extensions.ToList())
            {
                extension.OnBeforeTestListStarted(list);
            }
        }

        public void OnAfterTestListCompleted(RunResult result)
        {
            foreach (var extension in _extensions.ToList())
            {
                extension.OnAfterTestListCompleted(result);
            }
        }

        public void OnBeforeTestStarted(ExecutionContext executionContext, Test test)
        {
            this.CurrentTestResult = null;
            foreach (var extension in TestExtensions)
            {
                extension.OnBeforeTestStarted(executionContext, test);
            }
        }

        public void OnAfterTestCompleted(ExecutionContext executionContext, TestResult result)
        {
            foreach (var extension in TestExtensions)
            {
                extension.OnAfterTestCompleted(executionContext, result);
            }
        }

        public void OnStepFailure(ExecutionContext executionContext, AutomationStepResult stepResult)
        {
            foreach (var extension in TestExtensions)
            {
                extension.OnStepFailure(executionContext, stepResult);
            }
        }

        /// <summary>
        /// The data of a data-driven test from the first extension that gives any; none when
        /// no extension does.
        /// </summary>
        public DataTable OnInitializeDataSource(ExecutionContext executionContext)
        {
            foreach (var extension in TestExtensions)
            {
                DataTable table = extension.OnInitializeDataSource(executionContext);
                if (table != null)
                {
                    return table;
                }
            }
            return null;
        }
    }
}
