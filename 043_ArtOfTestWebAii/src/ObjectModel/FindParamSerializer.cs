using System.Xml.Serialization;

namespace ArtOfTest.WebAii.ObjectModel
{
    /// <summary>
    /// The XML serializer of FindParam (FindParam.Load, ToXml).
    /// </summary>
    internal class FindParamSerializer : XmlSerializer
    {
        public FindParamSerializer()
            : base(typeof(FindParam))
        {
        }
    }
}
