using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// A transport read from a sparse field set: the storage returns only the requested fields,
    /// kept by name in __value (the token the cloud schema gives the Data member). The values are
    /// dynamic, so a number read from JSON (a long) still casts to the int a property wants.
    /// </summary>
    public abstract class LightTransportBase : IDataTransport
    {
        public Guid Id { get; set; }

        public IDictionary<string, dynamic> __value { get; set; }

        protected T PropertyAsType<T>(string fieldName)
        {
            object value;
            if (__value == null || !__value.TryGetValue(fieldName, out value) || value == null)
            {
                return default(T);
            }

            return JToken.FromObject(value).ToObject<T>();
        }
    }
}
