using System;
using System.Runtime.Serialization;

namespace Telerik.TestStudio.Analytics
{
	/// <summary>
	/// How often a feature group was logged and when it was last stamped; kept in MetricsSettings.
	/// </summary>
	[DataContract]
	internal class LogStatus
	{
		[DataMember]
		internal int NumberOfLogAttempts { get; set; }

		/// <summary>
		/// Local time of the last registered attempt.
		/// </summary>
		[DataMember]
		internal DateTime TimeStamp { get; set; }
	}
}
