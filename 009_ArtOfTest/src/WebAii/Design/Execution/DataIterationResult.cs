using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;
using static ArtOfTest.Common.Design.VersionConstants;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The result of one iteration of a data-driven test: the iteration's line (its number and the row's values) and the test's result for that row.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class DataIterationResult : IXmlPersistable
    {
        public DataIterationResult()
        {
        }

        public DataIterationResult(TestResult result, string iteration)
        {
            Result = result;
            Iteration = iteration;
        }

        [JsonProperty]
        public TestResult Result { get; set; }

        [JsonProperty]
        public string Iteration { get; set; }

        #region IXmlPersistable Members

        public string RootName
        {
            get { return "DataIterationResult"; }
        }

        public Version CurrentVersion
        {
            get { return new Version(DesignerVersion); }
        }

        public void SaveTo(XmlStoreNode store)
        {
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        public virtual void LoadFrom(XmlStoreNode store)
        {
            Result = store.GetValue<TestResult>("Result");
            Iteration = store.GetValue<string>("Iteration");
        }

        public XmlBlob XmlBlob { get; set; }

        #endregion
    }
}
