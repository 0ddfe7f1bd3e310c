namespace Telerik.Licensing
{
    using System;

    internal class ComponentUsedPayload : ProductUsedPayload
    {
        private const string EventType = "ComponentUsed";

        public ComponentUsedPayload(Type type, string machineId, ProductType productType)
            : base(type, machineId, productType)
        {
            this.ComponentType = type.FullName;
            // Replaces the "ProductUsed" type set by the base constructor.
            this.Type = ComponentUsedPayload.EventType;
        }

        public string ComponentType
        {
            get;
            set;
        }
    }
}
