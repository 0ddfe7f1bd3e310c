/*
 * WCF operation behavior, applied as an attribute on an operation, that replaces the default
 * DataContractSerializerOperationBehavior with NetDataContractSerializerOperationBehavior. It does
 * this on both the client proxy and the service dispatcher, so both ends serialize that
 * operation's messages with NetDataContractSerializer.
 */
namespace Telerik.TestingFramework.Net
{
  using System;
  using System.ServiceModel.Description;

  /// <summary>
  /// Tells a service to use the <see cref="System.Runtime.Serialization.NetDataContractSerializer"/>.  Without this attribute, a
  /// service herein defined will regular .NET XML serializer.  This provides the magic for handling the more generic serialization
  /// inherent in the multitude of test messages.
  /// </summary>
  public class NetDataContractFormatAttribute : Attribute, IOperationBehavior
  {
    public void AddBindingParameters(OperationDescription description, System.ServiceModel.Channels.BindingParameterCollection parameters) { }

    public void ApplyClientBehavior(OperationDescription description, System.ServiceModel.Dispatcher.ClientOperation proxy)
    {
      ReplaceDataContractSerializerOperationBehavior(description);
    }

    public void ApplyDispatchBehavior(OperationDescription description, System.ServiceModel.Dispatcher.DispatchOperation dispatch)
    {
      ReplaceDataContractSerializerOperationBehavior(description);
    }

    public void Validate(OperationDescription description) { }

    private static void ReplaceDataContractSerializerOperationBehavior(OperationDescription description)
    {
      DataContractSerializerOperationBehavior dataContractBehavior =
        description.Behaviors.Find<DataContractSerializerOperationBehavior>()
        as DataContractSerializerOperationBehavior;

      // Operations that have no data contract serializer behavior, such as ones using the
      // XmlSerializer format, are left unchanged.
      if (dataContractBehavior != null)
      {
        description.Behaviors.Remove(dataContractBehavior);
        // Removing before adding leaves exactly one serializer behavior on the operation.
        description.Behaviors.Add(new NetDataContractSerializerOperationBehavior(description));
      }
    }
  }
}
