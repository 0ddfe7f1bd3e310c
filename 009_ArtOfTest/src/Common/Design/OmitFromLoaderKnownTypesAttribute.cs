using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// This attribute will removes objects from list of KnownTypes.
    /// this will stop them from being serialized even if they are decorated with DataContractAttribute
    /// </summary>
    public class OmitFromLoaderKnownTypesAttribute : Attribute
    {
    }
}
