/*
 * Data holder describing a storage server: its machine state, its database's status, host, server,
 * version, process path and uptime, and the storage service URI.
 */
using System;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace Telerik.TestStudio.Shared.Storage
{
	public class StorageServerStatus
	{
		public MachineState Status { get; set; }

		public DatabaseStatus DatabaseStatus { get; set; }

		public string DatabaseHostName { get; set; }

		public string DatabaseServer { get; set; }

		public string DatabaseVersion { get; set; }

		public string DatabaseProcessPath { get; set; }

		public string StorageServiceUri { get; set; }

		public TimeSpan DatabaseUptime { get; set; }
	}
}
