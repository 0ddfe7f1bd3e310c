/*
 * Holds caption strings; the overlay one marks windows that window tracking skips.
 */
using System.Windows;

namespace ArtOfTest.WebAii.Wpf
{
	class WpfWindowConstants
	{
		internal static readonly string EmbeddedWindowTitle = "Telerik.TestingFramework.WindowTag";
		internal static readonly string OVERLAY_SURFACE = "Telerik.TestStudio.OverlaySurface";
	}
}
