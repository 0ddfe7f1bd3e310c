/*
 * Exposes a serialized base class, an XmlStoreNode and an XML label, all settable.
 */
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.WebAii.Design.Execution.ProxyClasses.Interfaces
{
    internal interface IProxyClass
    {
        string SerializedBaseClass { get; set; }
        XmlStoreNode XmlStoreNode { get; set; }
        string XmlLabel { get; set; }
    }
}
