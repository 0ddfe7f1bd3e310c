/*
 * Defines an ArgumentException subtype for an invalid heading level range, carrying only a
 * message.
 */
using System;

namespace Telerik.Windows.Documents.Model.Fields
{
	public class InvalidHeadingLevelRangeException : ArgumentException
	{
		public InvalidHeadingLevelRangeException(string message) : base(message)
		{
		}
	}
}
