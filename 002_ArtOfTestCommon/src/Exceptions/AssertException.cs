using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Exceptions
{
	/// <summary>
	/// More of a utility type, you can do your own thing with something like
	/// this too, but this is a nicer container for expected and actual results.
	/// </summary>
	[Serializable]
	public class AssertException : Exception
	{
		private string _expectedValue;
		private string _actualValue;

		/// <summary>
		/// Delegates with a null inner exception.
		/// </summary>
		public AssertException(string message, string expectedValue, string actualValue)
			: this (message, expectedValue, actualValue, null)
		{

		}

		public AssertException(
			string message, string expectedValue, string actualValue, Exception innerException)
			: base(message, innerException)
		{
			_expectedValue = expectedValue;
			_actualValue = actualValue;
		}

		/// <summary>
		/// Expected and actual stay null, so Message shows them as empty brackets.
		/// </summary>
		public AssertException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// The "Expected" and "Actual" keys must match those written in GetObjectData, or
		/// deserialization fails.
		/// </summary>
		public AssertException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			_expectedValue = info.GetString("Expected");
			_actualValue = info.GetString("Actual");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Expected", _expectedValue);
			info.AddValue("Actual", _actualValue);
		}

		public override string Message
		{
			get
			{
				// Example: message "Mismatch", expected "1", actual "2" gives "Mismatch -
				// [Expected:1],[Actual:2]".
				return string.Format("{0} - [Expected:{1}],[Actual:{2}]", base.Message, _expectedValue, _actualValue);
			}
		}

		public string ExpectedValue
		{
			get
			{
				return _expectedValue;
			}
		}

		public string ActualValue
		{
			get
			{
				return _actualValue;
			}
		}
	}
}
