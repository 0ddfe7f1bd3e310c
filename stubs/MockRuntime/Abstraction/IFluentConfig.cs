// Stands in for the mocking runtime's fluent mock settings; the weaver reads Implements calls
// made in the settings lambda given to Mock.Create.
using System;
using System.Collections.Generic;

namespace Telerik.JustMock.Abstraction
{
	public interface IFluentConfig<T>
	{
		IFluentConfig<T> Implements<TInterface>();
	}

	internal sealed class FluentConfig<T> : IFluentConfig<T>
	{
		internal readonly List<Type> Interfaces = new List<Type>();

		public IFluentConfig<T> Implements<TInterface>()
		{
			Interfaces.Add(typeof(TInterface));
			return this;
		}
	}
}
