/*
 * Converts arrays of desktop elements into arrays of typed control wrappers in the same order. A
 * null array yields null, and the second method passes a fixed 5 to each element's
 * CastIncludingAncestors.
 */
using System.Linq;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public static class ArrayExtensions
	{
		public static T[] As<T>(this DesktopElement[] elements) where T : DesktopControl
		{
			return elements?.Select(el => el.As<T>()).ToArray();
		}

		public static T[] CastIncludingAncestors<T>(this DesktopElement[] elements) where T : DesktopControl
		{
			return elements?.Select(el => el.CastIncludingAncestors<T>(5)).ToArray();
		}
	}
}
