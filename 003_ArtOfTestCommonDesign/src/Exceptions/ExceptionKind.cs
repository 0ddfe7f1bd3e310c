using System;

namespace ArtOfTest.Common.Design.Exceptions
{
	/// <summary>
	/// Other is the fallback when a failure fits none of the earlier kinds.
	/// </summary>
	public enum ExceptionKind
	{
		/// <summary>
		/// Exception is based on a failure in finding an element
		/// </summary>
		ElementFind,
		/// <summary>
		/// Exception is based on a verification failed
		/// </summary>
		Verification,
		/// <summary>
		/// Exceptions is based on a wait until failing
		/// </summary>
		Wait,
		/// <summary>
		/// Exception does not match any catagory
		/// </summary>
		Other
	}
}
