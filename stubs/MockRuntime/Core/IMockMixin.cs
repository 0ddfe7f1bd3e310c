// Stands in for the mocking runtime's mixins that every proxy implements by forwarding to the
// object given to its constructor; proxied members call Intercept.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.JustMock.Core
{
	public interface IMockMixin
	{
		IList<Invocation> Invocations { get; }

		object Intercept(MethodBase method, object[] args, Delegate callOriginal);
	}
}

namespace Telerik.JustMock.Core.Behaviors
{
	public interface IMockReplicator
	{
	}

	public interface IEventsMixin
	{
	}
}
