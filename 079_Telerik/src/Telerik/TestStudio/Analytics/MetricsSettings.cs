using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Analytics
{
	/// <summary>
	/// Metrics state kept between sessions: features logged once, feature log statuses and the last
	/// submit time of each project. Stored as XML in the user's local application data folder.
	/// </summary>
	[DataContract]
	internal class MetricsSettings
	{
		private const string FileName = "MetricsSettings.xml";

		internal static MetricsSettings Instance { get; private set; } = new MetricsSettings();

		[DataMember]
		internal List<string> OneTimeLog { get; private set; } = new List<string>();

		[DataMember]
		internal Dictionary<string, LogStatus> LogStatuses { get; private set; } = new Dictionary<string, LogStatus>();

		/// <summary>
		/// UTC time of each project's last submit, by project guid.
		/// </summary>
		[DataMember]
		internal Dictionary<Guid, DateTime> ProjectTimeStamps { get; private set; } = new Dictionary<Guid, DateTime>();

		internal static string FilePath
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), typeof(MetricsSettings).Assembly.GetName().Name, FileName);
			}
		}

		/// <summary>
		/// A missing or unreadable file gives empty settings.
		/// </summary>
		internal static void Load()
		{
			var settings = new MetricsSettings();
			try
			{
				if (File.Exists(FilePath))
				{
					using (var stream = File.OpenRead(FilePath))
					{
						settings = (MetricsSettings)new DataContractSerializer(typeof(MetricsSettings)).ReadObject(stream);
					}
				}
			}
			catch (Exception ex)
			{
				TraceInfo.Analytics.ReportException(ex);
			}

			Instance = settings;
		}

		/// <summary>
		/// Write failures are reported, never rethrown.
		/// </summary>
		internal static void Save()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
				using (var stream = File.Create(FilePath))
				{
					new DataContractSerializer(typeof(MetricsSettings)).WriteObject(stream, Instance);
				}
			}
			catch (Exception ex)
			{
				TraceInfo.Analytics.ReportException(ex);
			}
		}
	}
}
