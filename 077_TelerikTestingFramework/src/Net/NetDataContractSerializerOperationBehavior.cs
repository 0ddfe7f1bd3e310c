/*
 * Data contract operation behavior whose two serializer factories both return a
 * NetDataContractSerializer. That serializer writes CLR type information into the XML, so varied
 * message types round-trip without declared known types.
 */
namespace Telerik.TestingFramework.Net
{
  using System;
  using System.Collections.Generic;
  using System.ServiceModel.Channels;
  using System.ServiceModel.Description;
  using System.Runtime.Serialization;
  using System.ServiceModel.Dispatcher;

  /// <summary>
  /// Tells a service to use the <see cref="System.Runtime.Serialization.NetDataContractSerializer"/>.  Without this attribute, a
  /// service herein defined will regular .NET XML serializer.  This provides the magic for handling the more generic serialization
  /// inherent in the multitude of test messages.
  /// </summary>
  public class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
  {
    public NetDataContractSerializerOperationBehavior(OperationDescription operationDescription) : base(operationDescription) { }

    public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
    {
      // type, name, ns and knownTypes are all ignored. Both ends need the same assemblies, because
      // the embedded type names are resolved when deserializing.
      return new NetDataContractSerializer();
    }

    public override XmlObjectSerializer CreateSerializer(Type type, System.Xml.XmlDictionaryString name, System.Xml.XmlDictionaryString ns, IList<Type> knownTypes)
    {
      return new NetDataContractSerializer();
    }
  }
}
