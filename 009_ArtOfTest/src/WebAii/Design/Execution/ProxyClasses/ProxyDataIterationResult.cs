/*
 * A data-iteration subclass that carries either its serialized JSON or an XML store node and
 * label, with LoadFrom left empty so ProxyHandler builds the real object later.
 */
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses.Interfaces;
using System;

namespace ArtOfTest.WebAii.Design.Execution.ProxyClasses
{
    [Serializable]
    public class ProxyDataIterationResult : DataIterationResult, IProxyClass
    {
        public string SerializedBaseClass { get; set; }

        public XmlStoreNode XmlStoreNode { get; set; }

        public string XmlLabel { get; set; }

        public override void LoadFrom(XmlStoreNode store)
        {
        }
    }
}
