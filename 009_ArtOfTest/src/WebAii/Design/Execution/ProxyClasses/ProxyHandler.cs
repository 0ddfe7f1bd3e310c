/*
 * Turns proxy objects back into the concrete types they were read for. When a proxy carries an XML
 * store node, the value is read from that node under the proxy's label and the node reference is
 * cleared. Otherwise each proxy's saved JSON text is deserialized through SerializerService. List
 * elements that are not proxies pass through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses.Interfaces;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Design.Execution.ProxyClasses
{
    class ProxyHandler<T>
    {
        public List<T> DeserializeConcreteClass(List<T> proxied)
        {
            // Every path of the IList overload returns either a new List<T> or the store's List<T>
            // value, so this cast keeps a non-null result.
            return this.DeserializeConcreteClass((IList<T>)proxied) as List<T>;
        }

        public IList<T> DeserializeConcreteClass(IList<T> proxied)
        {
            var concreteValues = new List<T>();

            // Null or empty input gives a new empty list, not null.
            if (proxied == null || proxied.Count == 0)
            {
                return concreteValues;
            }

            // The first proxy that has a store node supplies the whole list, read under its label,
            // instead of each element being rebuilt one by one.
            var firstProxy = proxied.OfType<IProxyClass>().FirstOrDefault(proxy => proxy.XmlStoreNode != null);

            if (firstProxy != null)
            {
                concreteValues = firstProxy.XmlStoreNode.GetValue<List<T>>(firstProxy.XmlLabel);
                // Clears the node on every proxy, so later calls on these proxies take the JSON
                // path.
                proxied.OfType<IProxyClass>().ForEach(proxy => proxy.XmlStoreNode = null);
                return concreteValues;
            }

            var serializer = new SerializerService();
            foreach (T val in proxied)
            {
                var currentVal = val;
                var concreteProxy = currentVal as IProxyClass;
                if (concreteProxy != null)
                {
                    currentVal = serializer.DeserializeFromJSON<T>(concreteProxy.SerializedBaseClass, true);
                }

                concreteValues.Add(currentVal);
            }

            return concreteValues;
        }

        public T DeserializeConcreteClass(T proxied)
        {
            T result = default(T);
            var concreteProxy = proxied as IProxyClass;

            // Input that is not a proxy returns default(T), not the input itself.
            if (concreteProxy == null)
            {
                return result;
            }

            if (concreteProxy.XmlStoreNode != null)
            {
                result = concreteProxy.XmlStoreNode.GetValue<T>(concreteProxy.XmlLabel);
                concreteProxy.XmlStoreNode = null;
                return result;
            }

            var serializer = new SerializerService();
            result = serializer.DeserializeFromJSON<T>(concreteProxy.SerializedBaseClass, true);
            return result;
        }
    }
}
