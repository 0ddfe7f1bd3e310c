using System;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The result of a step that runs another test (a test as step, or a coded step that executes a test): the called
    /// test's own TestResult, whose steps and log the calling test's result takes in.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class TestAsStepResult : AutomationStepResult
    {
        public TestAsStepResult()
        {
        }

        public TestAsStepResult(TestResult testResult)
        {
            TestResult = testResult;
        }

        [JsonProperty]
        public TestResult TestResult { get; set; }

        #region IXmlPersistable Members

        public override string RootName
        {
            get { return "TestAsStepResult"; }
        }

        public override void LoadFrom(XmlStoreNode store)
        {
            base.LoadFrom(store);
            TestResult = store.GetValue<TestResult>("TestResult");
        }

        #endregion
    }
}
