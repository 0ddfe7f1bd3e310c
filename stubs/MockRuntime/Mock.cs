// Stands in for the mocking runtime's entry point: Create finds the proxy that the weaver emitted
// and registered for T (and the interfaces asked for) and makes an instance with a new MockMixin.
using System;
using System.Linq;
using Telerik.JustMock.Abstraction;
using Telerik.JustMock.Core;
using Telerik.JustMock.Core.StaticProxy;

namespace Telerik.JustMock
{
	public static class Mock
	{
		public static T Create<T>()
		{
			return (T)Create(typeof(T), new Type[0]);
		}

		public static T Create<T>(Action<IFluentConfig<T>> settings)
		{
			var config = new FluentConfig<T>();
			settings(config);
			return (T)Create(typeof(T), config.Interfaces.ToArray());
		}

		private static object Create(Type type, Type[] interfaces)
		{
			if (typeof(Delegate).IsAssignableFrom(type))
			{
				var backend = ProxySourceRegistry.GetDelegateBackend(type);
				var backendMock = Create(backend, interfaces);
				return Delegate.CreateDelegate(type, backendMock, backend.GetMethod("Invoke"));
			}

			var proxyType = ProxySourceRegistry.GetProxyType(type, interfaces);
			var ctor = proxyType.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
			var args = ctor.GetParameters()
				.Select((p, i) => i == 0 ? new MockMixin() : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)
				.ToArray();
			return ctor.Invoke(args);
		}
	}
}
