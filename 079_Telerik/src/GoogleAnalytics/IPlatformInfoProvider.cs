/*
 * Declares what a platform must supply for tracking: an anonymous client id, screen colors, screen
 * and viewport sizes, user language and user agent. It also declares a hook called on tracking and
 * events raised when either resolution changes.
 */
using System;
using System.Net.Http;
using ArtOfTest.Common;
using Newtonsoft.Json;
using Telerik.TestStudio.Analytics;

namespace GoogleAnalytics
{
	#region IPlatformInfoProvider interface

	public interface IPlatformInfoProvider
	{
		string AnonymousClientId { get; }

		void OnTracking();

		int? ScreenColors { get; }

		Dimensions? ScreenResolution { get; }

		string UserLanguage { get; }

		Dimensions? ViewPortResolution { get; }

		string UserAgent { get; }

		event EventHandler ViewPortResolutionChanged;

		event EventHandler ScreenResolutionChanged;
	}
	#endregion
}
