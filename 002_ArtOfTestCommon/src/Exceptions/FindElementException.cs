using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Exceptions
{
	[Serializable]
	public class FindElementException : Exception
	{
		public FindElementException(string message) : base(message)
		{
		}

		/// <summary>
		/// Required for deserialization of a serializable exception across domains.
		/// </summary>
		public FindElementException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
