/*
 * Static helper for recording feature, value and exception metrics. Its private helpers append
 * timestamped lines to a log file, check whether the machine sits in an internal network domain,
 * and detect whether the mobile or API testing product is loaded. All state is static, so every
 * caller in the process shares it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Analytics.Metrics
{
	internal static class ActivityLog
	{
		private const string EQATEC_ID = "YOUR_EQATEC_PRODUCT_ID";
		private const string EQTEC_ID_MOBILE = "YOUR_EQATEC_MOBILE_PRODUCT_ID";
		private const string EQTEC_ID_API = "YOUR_EQATEC_API_PRODUCT_ID";
		private static readonly object _monitorLock = new object();
		private static readonly string _filePath;
		private static bool _submitMessages;
		private static bool _isUserIdSet;
		private static bool? _isTrial;

		/// <summary>
		/// Returns false in every case, so any caller that checks this flag sees message submission
		/// as off.
		/// </summary>
		internal static bool SubmitMessages
		{
			get
			{
				return false;
			}
		}


		
		internal static void SetUserContext(string user, bool overrideUserSet, string machineInfoKey, bool? isTrial)
		{
			
		}

		
		internal static void Close()
		{
			
		}

		
		internal static void ForceSync()
		{
			
		}

		
		internal static void TrackFeatureStart(string feature)
		{
			
		}

		
		internal static void TrackFeatureStop(string feature)
		{
		
		}

		
		internal static void TrackException(Exception exception, string contextMessage = "")
		{
			
		}

		
		/// <summary>
		/// Joins the two parts with a dot and passes the result to the single-name overload; for
		/// example, feature "StepBuilder" with subRoutine "AddStep" becomes "StepBuilder.AddStep".
		/// </summary>
		internal static void TrackFeature(string feature, string subRoutine)
		{
			TrackFeature(string.Format("{0}.{1}", feature, subRoutine));
		}

		
		internal static void TrackFeature(string fullMetricName)
		{
			
		}

		
		internal static void TrackFeatureValue(string feature, long value)
		{
			
		}

		private static void LogError(string line, Exception ex = null)
		{
			
		}
		
		/// <summary>
		/// Does nothing when no path is set. Otherwise it appends the local time, a colon, the
		/// line, a space and CRLF, and an IO failure is reported to the analytics trace instead of
		/// being thrown.
		/// </summary>
		private static void WriteToFile(string line)
		{
			if (string.IsNullOrEmpty(_filePath))
				return;

			try
			{
				File.AppendAllText(_filePath, string.Format("{0}: {1} \r\n", DateTime.Now.ToString(), line));
			}
			catch (Exception ex)
			{
				TraceInfo.Analytics.ReportException(ex);
			}
		}

		/// <summary>
		/// The machine counts as internal when its lowercased DNS domain ends with either of two
		/// suffixes; if the lookup throws, the error is logged and the result is false.
		/// </summary>
		private static bool IsInternalUser()
		{
			try
			{
				var domain = IPGlobalProperties.GetIPGlobalProperties().DomainName.ToLower();
				return domain.EndsWith("vendor-parent.example") || domain.EndsWith("vendor.example");
			}
			catch (Exception ex)
			{
				LogError("IsTDomain", ex);
				return false;
			}
		}

		/// <summary>
		/// True when any loaded assembly's full name starts with the mobile testing prefix; any
		/// exception gives false.
		/// </summary>
		private static bool IsMobileStudio()
		{
			try
			{
				return (AppDomain.CurrentDomain.GetAssemblies().Any(a => a != null && a.FullName.StartsWith("Telerik.MobileTesting")));
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Works the same way as the mobile check, using the API testing assembly prefix instead.
		/// </summary>
		private static bool IsApiStudio()
		{
			try
			{
				return (AppDomain.CurrentDomain.GetAssemblies().Any(a => a != null && a.FullName.StartsWith("Telerik.ApiTesting")));
			}
			catch
			{
				return false;
			}
		}
	}
}
