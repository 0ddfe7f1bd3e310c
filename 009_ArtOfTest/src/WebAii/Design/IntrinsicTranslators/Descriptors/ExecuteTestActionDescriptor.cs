using System;
using System.CodeDom;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Used as an Action to execute a test.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public partial class ExecuteTestActionDescriptor : ActionDescriptor
    {
        string _testName;
        string _testPath;
        Guid _testUniqueId;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <summary>
        /// Whether the test can be a step of the current test: not the current test itself, nor a test that runs the
        /// current test through its own test steps (the run would never end); message says why it can't.
        /// </summary>
        public static bool ValidateTestAsStep(ArtOfTest.WebAii.Design.ProjectModel.Test currentTest, ArtOfTest.WebAii.Design.ProjectModel.Test test, out string message)
        {
            message = null;
            string basePath = currentTest.Project != null ? currentTest.Project.GetProjectFolder() : Path.GetDirectoryName(currentTest.Path);
            foreach (ArtOfTest.Common.Design.ProjectModel.TestBase child in test.GetChildTestsRecursively(basePath, true))
            {
                if (child.UniqueId == currentTest.UniqueId || string.Equals(child.Path, currentTest.Path, StringComparison.OrdinalIgnoreCase))
                {
                    message = string.Format("The test '{0}' can't be added as a step of '{1}': it would run '{1}' within itself.", test.Name, currentTest.Name);
                    return false;
                }
            }
            return true;
        }

        public ExecuteTestActionDescriptor()
        {
        }

        /// <summary>
        /// Constructor using test id and path to file.
        /// </summary>
        /// <param name="testPath"></param>
        /// <param name="testName"></param>
        /// <param name="testUniqueId"></param>
        public ExecuteTestActionDescriptor(string testPath, string testName, Guid testUniqueId)
            : this()
        {
            _testName = testName;
            _testPath = testPath;
            _testUniqueId = testUniqueId;
        }

        /// <summary>
        /// Returns the code for generating this
        /// descriptor in the test
        /// </summary>
        /// <returns></returns>
        public override void ToCode()
        {
            // Code is emitted only in CodedStep mode. Other modes add nothing.
            if (CodeGenMode == ArtOfTest.Common.Design.CodeGenMode.CodedStep)
            {
                TestMethod.Statements.Add(
                    new CodeCommentStatement(CustomOrFriendlyDescription));

                // Emits this.ExecuteTest with the path as a string literal.
                CodeMethodInvokeExpression statement =
                    new CodeMethodInvokeExpression(
                        new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "ExecuteTest"),
                        new CodePrimitiveExpression(_testPath));

                TestMethod.Statements.Add(statement);
            }
        }

        /// <summary>
        /// Used to execute the actions without generating code
        /// </summary>
        /// <param name="autoHost"></param>
        public override void Execute(IAutomationHost autoHost)
        {
            // Executed by derived client.
        }

        #region Properties

        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override int WaitOnElementsTimeout
        {
            get
            {
                // No browser is involved, so there is no element wait.
                return 0; // No browser.
            }
        }

        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override bool WaitOnElements
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst
        {
            get { return SearchElementOrderType.False; }
        }


        [Browsable(true)]
        [DataMember]
        [Description("Name of the test to execute.")]
        [ReadOnly(true)]
        public string TestName
        {
            get
            {
                return _testName;
            }
            set
            {
                _testName = value;
                OnPropertyChanged("TestName");
            }
        }

        [Browsable(true)]
        [DataMember]
        [Description("Path to the test to use.")]
        public string TestPath
        {
            get
            {
                return _testPath;
            }
            set
            {
                // An equal value returns early, so no duplicate notification is raised and
                // TestName is not reset.
                if (_testPath != value)
                {
                    _testPath = value;
                    OnPropertyChanged("TestPath");
                    // TestName follows the file name without its extension. For example,
                    // "Suites\Login.tstest" gives "Login", and a null path gives null.
                    TestName = Path.GetFileNameWithoutExtension(value);
                }
            }
        }

        [Browsable(true)]
        [DataMember]
        [Description("Path to the test to use.")]
        public Guid TestUniqueId
        {
            get
            {
                return _testUniqueId;
            }
            set
            {
                _testUniqueId = value;
                OnPropertyChanged("TestUniqueId");
            }
        }

        /// <summary>
        /// Gets the friendly description for this element translator.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // A null TestName yields "Execute test ''".
                return String.Format("Execute test '{0}'", TestName);
            }
        }

        /// <summary>
        /// Returns the type of technology used by the test.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            // The zero value of the enum.
            get { return default(TechnologyType); }
        }

        #region Serialization
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            // Fix the data in case this step should point to a 'linked' test.
            if (Orchestrator.Current != null &&
                Orchestrator.Current.Project != null &&
                Orchestrator.Current.Project.DataManager != null)
            {
                // The linked-test fix runs only when a project with a data manager is loaded.
                // Otherwise the step keeps the path, name and id it was deserialized with.
                Orchestrator.Current.Project.DataManager.Elements.FixTestAsStepActionDescriptor(this);
            }
        }
        #endregion
        #endregion
    }
}
