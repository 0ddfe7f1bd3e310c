using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses.Interfaces;
using System;

namespace ArtOfTest.WebAii.Design.Execution.ProxyClasses
{
    /// <summary>
    /// A test result read from a list as its JSON (ProxyTestResultConverter), with only its result and its count of
    /// executing steps copied in; ProxyHandler decodes the rest. Declared nowhere: written from the converter, as its
    /// neighbours, the proxies of step and iteration results, are.
    /// </summary>
    [Serializable]
    public class ProxyTestResult : TestResult, IProxyClass
    {
        public string SerializedBaseClass { get; set; }

        public XmlStoreNode XmlStoreNode { get; set; }

        public string XmlLabel { get; set; }

        /// <summary>
        /// Left empty so loading does not fill the base members.
        /// </summary>
        public override void LoadFrom(XmlStoreNode store)
        {
        }
    }
}
