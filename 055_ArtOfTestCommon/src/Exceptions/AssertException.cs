/*
 * Exception for failed assertions that keeps the expected and actual values as strings, appends
 * them to the base message, and carries them through runtime serialization under the keys Expected
 * and Actual.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Exceptions
{
	[Serializable]
	public class AssertException : Exception
	{
		#region Constructors

		
		public AssertException(string message, string expectedValue, string actualValue) : this (message, expectedValue, actualValue, null){}

		 
		public AssertException(string message, string expectedValue, string actualValue, Exception innerException) 
			: base(message, innerException)
		{
			_expectedValue = expectedValue;
			_actualValue = actualValue;
		}

		/// <summary>
		/// Leaves both values null, so Message still appends the brackets with nothing inside:
		/// [Expected:],[Actual:].
		/// </summary>
		public AssertException(string message, Exception innerException)
			: base (message, innerException){}

		public AssertException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the same keys that GetObjectData writes, so the two must keep matching names.
			_expectedValue = info.GetString("Expected");
			_actualValue = info.GetString("Actual");
		}

		#endregion

		
		#region Overridden Methods

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);

			info.AddValue("Expected", _expectedValue);
			info.AddValue("Actual", _actualValue);
		}

		#endregion

		#region Overridden Properties

		public  override string Message
		{
			get
			{
				// For example, message Title mismatch with Home and Login gives Title mismatch -
				// [Expected:Home],[Actual:Login].
				return string.Format("{0} - [Expected:{1}],[Actual:{2}]",base.Message, _expectedValue, _actualValue);
			}
		}

		#endregion

		#region Properties

		public string ExpectedValue
		{
			get{return _expectedValue;}
		}

		public string ActualValue
		{
			get{return _actualValue;}
		}

		#endregion

		#region Private Fields

		private string			_expectedValue;
		private string			_actualValue;

		#endregion

	}
}
