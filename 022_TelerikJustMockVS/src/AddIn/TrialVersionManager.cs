using System;
using System.Globalization;
using Microsoft.Win32;
using Telerik.Licensing;

namespace Telerik.JustMock.AddIn
{
	/// <summary>
	/// Decides whether the trial is over. Without a valid licence the trial runs TrialDays days
	/// from the start date that setup writes to HKLM\Software\Telerik\JustMock; a missing or
	/// unreadable start date, or one later than now, counts as an expired trial.
	/// </summary>
	public static class TrialVersionManager
	{
		public const int TrialDays = 30;
		public const int SoonToExpireDays = 5;
		private const string InstallKeyName = @"Software\Telerik\JustMock";
		private const string TrialStartDateValueName = "TrialStartDate";
		private const string LicenseKeyValueName = "LicenseKey";

		public static bool IsLicensed()
		{
			using (var key = Registry.LocalMachine.OpenSubKey(InstallKeyName))
			{
				var licenseKey = key == null ? null : key.GetValue(LicenseKeyValueName) as string;
				return !string.IsNullOrEmpty(licenseKey) && LicenseValidator.IsValid(licenseKey);
			}
		}

		/// <summary>
		/// Whole days left of the trial, never below zero.
		/// </summary>
		public static int TrialDaysLeft()
		{
			using (var key = Registry.LocalMachine.OpenSubKey(InstallKeyName))
			{
				DateTime start;
				var text = key == null ? null : key.GetValue(TrialStartDateValueName) as string;
				if (text == null || !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out start))
				{
					return 0;
				}

				return start > DateTime.UtcNow ? 0 : Math.Max(0, TrialDays - (int)(DateTime.UtcNow - start).TotalDays);
			}
		}

		public static bool IsExpired()
		{
			return !IsLicensed() && TrialDaysLeft() <= 0;
		}

		/// <summary>
		/// True in the last SoonToExpireDays days of an unlicensed trial, when the licence window
		/// is shown at start-up.
		/// </summary>
		public static bool SoonToExpireTrialDialog()
		{
			if (IsLicensed())
			{
				return false;
			}

			int daysLeft = TrialDaysLeft();
			return daysLeft > 0 && daysLeft <= SoonToExpireDays;
		}
	}
}
