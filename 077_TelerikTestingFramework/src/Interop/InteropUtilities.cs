using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Telerik.TestingFramework.Interop
{
	/// <summary>
	/// Provides operations necessary for interoperating with COM, COM+, and raw Win32 API's.
	/// </summary>
	public static class InteropUtilities
	{
		/// <summary>
		/// Splits an array of characters into sequences by double-null character.
		/// </summary>
		/// <param name="buffer">The characters to split.</param>
		/// <param name="iLength">(Optional) The count of characters in <paramref name="buffer"/> to split. If not specified or specified as -1, the entire array is enumerated.</param>
		/// <returns>An enumerable collection of the null-delimited strings in the buffer.</returns>
		public static IEnumerable<string> SplitDoubleNullTerminated(char[] buffer, int iLength = -1)
		{
			// The walk stops at iLength or at the first empty string (an immediate null). The
			// inner loop does not check iLength, so the buffer must contain the terminating null.
			if (iLength == -1) iLength = buffer.Length;
			var sb = new StringBuilder(iLength);
			for (int iIndex = 0; iIndex < iLength && 0 != buffer[iIndex]; iIndex++)
			{
				sb.Length = 0;
				while (0 != buffer[iIndex])
				{
					sb.Append(buffer[iIndex]);
					iIndex++;
				}
				yield return sb.ToString();
			}
		}

		/// <summary>
		/// Joins strings together into a buffer delimited by null characters (/0) and terminated by two null characters (/0, /0).
		/// </summary>
		/// <param name="strings">Strings to join into a double-null terminated buffer.</param>
		/// <returns>A character array containing a double-null terminated buffer of the concatenated strings.</returns>
		public static char[] JoinDoubleNullTerminated(this IEnumerable<string> strings)
		{
			// A null sequence yields a buffer holding just a single '\0'.
			if (strings == null) strings = Enumerable.Empty<string>();
			var chCharacters = new List<char[]>();
			// This starts at 1 for the final extra terminator. For example, {"ab","c"} gives 1+3+2
			// = 6 chars: a b \0 c \0 \0.
			int nTotalTerminatedStringLength = 1;
			// A null element throws a NullReferenceException.
			foreach (char[] chString in from strProcessNames in strings select strProcessNames.ToCharArray())
			{
				nTotalTerminatedStringLength += chString.Length + 1;
				chCharacters.Add(chString);
			}
			var chTotalTerminatedBuffer = new char[nTotalTerminatedStringLength];
			int i = 0;
			foreach (var chString in chCharacters)
			{
				Array.Copy(chString, 0, chTotalTerminatedBuffer, i, chString.Length);
				i += chString.Length;
				chTotalTerminatedBuffer[i++] = '\0';
			}
			chTotalTerminatedBuffer[i++] = '\0';
			return chTotalTerminatedBuffer;
		}
		
		/// <summary>
		/// Joins strings together into a buffer delimited by null characters (/0) and terminated by two null characters (/0, /0).
		/// </summary>
		/// <param name="strings">Strings to join into a double-null terminated buffer.</param>
		/// <returns>A null-terminated string containing a double-null terminated buffer of the concatenated strings.</returns>
		public static string JoinDoubleNullTerminated(params string[] strings)
		{
			return new string(((IEnumerable<string>)strings).JoinDoubleNullTerminated());
		}
	}
}
