// Stands in for the mocking runtime's registry that the module initializer emitted by the weaver
// fills: proxy types by mocked type and additional interfaces, and delegate backends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.JustMock.Core.StaticProxy
{
	public static class ProxySourceRegistry
	{
		private static readonly Dictionary<string, Type> proxies = new Dictionary<string, Type>();
		private static readonly Dictionary<Type, Type> delegateBackends = new Dictionary<Type, Type>();

		public static bool IsTrialWeaver;

		public static void Register(RuntimeTypeHandle proxyType, RuntimeTypeHandle mockedType, RuntimeTypeHandle[] additionalInterfaces)
		{
			var interfaces = (additionalInterfaces ?? new RuntimeTypeHandle[0]).Select(Type.GetTypeFromHandle).ToArray();
			lock (proxies)
				proxies[Key(Type.GetTypeFromHandle(mockedType), interfaces)] = Type.GetTypeFromHandle(proxyType);
		}

		public static void RegisterDelegateBackend(RuntimeTypeHandle delegateType, RuntimeTypeHandle backendType)
		{
			lock (delegateBackends)
				delegateBackends[Type.GetTypeFromHandle(delegateType)] = Type.GetTypeFromHandle(backendType);
		}

		internal static Type GetProxyType(Type type, Type[] interfaces)
		{
			var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
			Type proxyType;
			lock (proxies)
				if (!proxies.TryGetValue(Key(definition, interfaces), out proxyType))
					throw new InvalidOperationException(string.Format("No proxy was woven for {0}.", type));
			return type.IsGenericType ? proxyType.MakeGenericType(type.GetGenericArguments()) : proxyType;
		}

		internal static Type GetDelegateBackend(Type delegateType)
		{
			var definition = delegateType.IsGenericType ? delegateType.GetGenericTypeDefinition() : delegateType;
			Type backend;
			lock (delegateBackends)
				if (!delegateBackends.TryGetValue(definition, out backend))
					throw new InvalidOperationException(string.Format("No delegate backend was woven for {0}.", delegateType));
			return delegateType.IsGenericType ? backend.MakeGenericType(delegateType.GetGenericArguments()) : backend;
		}

		/// <summary>
		/// The interfaces are ordered by full name, as the weaver orders them.
		/// </summary>
		private static string Key(Type type, IEnumerable<Type> interfaces)
		{
			return string.Join(";", new[] { type }.Concat(interfaces.OrderBy(i => i.FullName, StringComparer.Ordinal)).Select(t => t.AssemblyQualifiedName));
		}
	}
}
