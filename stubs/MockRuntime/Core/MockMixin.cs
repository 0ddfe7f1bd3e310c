// Stands in for the mocking runtime's mixin: a loose mock that records each call and answers the
// default value of the return type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.JustMock.Core.Behaviors;

namespace Telerik.JustMock.Core
{
	public sealed class MockMixin : IMockMixin, IMockReplicator, IEventsMixin
	{
		private readonly List<Invocation> invocations = new List<Invocation>();

		public IList<Invocation> Invocations
		{
			get { return invocations; }
		}

		public object Intercept(MethodBase method, object[] args, Delegate callOriginal)
		{
			invocations.Add(new Invocation(method, args, callOriginal));
			var returnType = ((MethodInfo)method).ReturnType;
			return returnType != typeof(void) && returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
		}
	}

	public sealed class Invocation
	{
		internal Invocation(MethodBase method, object[] args, Delegate callOriginal)
		{
			Method = method;
			Args = args;
			CallOriginal = callOriginal;
		}

		public MethodBase Method { get; private set; }

		public object[] Args { get; private set; }

		public Delegate CallOriginal { get; private set; }

		/// <summary>
		/// Calls the original implementation through the static caller that the weaver emitted for
		/// the delegate's type; by-ref results land in Args.
		/// </summary>
		public object InvokeOriginal()
		{
			var delegateType = CallOriginal.GetType();
			var definition = delegateType.IsGenericType ? delegateType.GetGenericTypeDefinition() : delegateType;
			// The caller's name is the delegate's full name, dots and all, so it is matched on
			// namespace and name rather than parsed from one string.
			var caller = delegateType.Assembly.GetTypes().Single(t => t.Namespace == "Telerik.JustMock.Proxies.Callers" && t.Name == definition.FullName);
			if (delegateType.IsGenericType)
				caller = caller.MakeGenericType(delegateType.GetGenericArguments());
			return caller.GetMethod("Invoke").Invoke(null, new object[] { CallOriginal, Args });
		}
	}
}
