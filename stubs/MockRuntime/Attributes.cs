// Stands in for the mocking runtime's assembly attributes that the weaver reads: a type to proxy
// (with extra interfaces) and a type never to reach while walking mocked types' members.
using System;

namespace Telerik.JustMock
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class MockedTypeAttribute : Attribute
	{
		public MockedTypeAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }

		public Type[] Implements { get; set; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class UnproxyableTypeAttribute : Attribute
	{
		public UnproxyableTypeAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }
	}
}
