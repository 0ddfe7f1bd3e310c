/*
 * Adds the test engine's own result to the framework's test result and carries it through the
 * result's XML store element. Save runs the base save, then appends a child element, named by the
 * engine result's RootName, that holds the result as JSON. Load runs the base load, then reads
 * that child back. Clone goes through the private copy constructor, which takes over the source's
 * engine result.
 */
using System.Xml;
using Microsoft.VisualStudio.TestTools.Common;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.Execution;
using Microsoft.VisualStudio.TestTools.Common.Xml;

namespace ArtOfTest.WebAiiVSIP
{
    [System.Serializable()]
    public class WebAiiTestResult : Microsoft.VisualStudio.TestTools.Common.TestResult, IXmlTestStoreCustom
    {
        private ArtOfTest.WebAii.Design.Execution.TestResult ourTestResult;

        public WebAiiTestResult()
        {
        }

        // For use by TestController
        internal WebAiiTestResult(string computerName, System.Guid runId, WebAiiTest test) : base(computerName, runId, test)
        {
        }

        private WebAiiTestResult(WebAiiTestResult copy) : base(copy)
        {
            ourTestResult = copy.TestResult;
        }

        public ArtOfTest.WebAii.Design.Execution.TestResult TestResult
        {
            get { return ourTestResult; }
            set { ourTestResult = value; }
        }

        public override object Clone()
        {
            return new WebAiiTestResult(this);
        }

        public override void Load(XmlElement element, XmlTestStoreParameters parameters)
        {
            base.Load(element, parameters);
            LoadTestResult(element);
        }

        public void LoadTestResult(XmlElement element)
        {
            // A new TestResult is made only to read its RootName, the tag searched for. Only the
            // first match is used; with no match the field keeps whatever it held.
            XmlNodeList resultNodeList = element.GetElementsByTagName(new ArtOfTest.WebAii.Design.Execution.TestResult().RootName);

            if (resultNodeList.Count > 0)
            {
                XmlNode resultNode = resultNodeList[0];

                // The engine's result is kept as JSON (its XML form is only read now); an older file holds it as XML.
                ourTestResult = resultNode.FirstChild is XmlText
                    ? new ArtOfTest.Common.Design.SerializerService().DeserializeFromJSON<ArtOfTest.WebAii.Design.Execution.TestResult>(resultNode.InnerText)
                    : XmlStore.ReadFromString<ArtOfTest.WebAii.Design.Execution.TestResult>(resultNode.OuterXml);
            }
        }

        public override void Save(XmlElement element, XmlTestStoreParameters parameters)
        {
            base.Save(element, parameters);

            // When no engine result is set, no child is written, so a later LoadTestResult finds
            // no match and leaves the field as it was.
            if (ourTestResult != null)
            {
                SaveTestResult(element);
            }
        }

        /// <summary>
        /// ourTestResult must be set before this is called; Save checks that first.
        /// </summary>
        public void SaveTestResult(XmlElement element)
        {
            XmlElement child = element.OwnerDocument.CreateElement(ourTestResult.RootName);
            child.InnerText = new ArtOfTest.Common.Design.SerializerService().SerializeToJSON(ourTestResult);
            element.AppendChild(child);
        }

        public string ElementName
        {
            get { return GetType().Name; }
        }

        public string NamespaceUri
        {
            get { return "http://schemas.example/WebAiiDesignCanvas/1.0.0"; }
        }
    }
}
