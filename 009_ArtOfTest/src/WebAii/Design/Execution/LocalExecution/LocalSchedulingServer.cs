/*
 * Connects to the local scheduling server, launching it if needed, and uses that connection to
 * check for pending work. ConnectToSchedulingServerAsync pings once; if that fails, it starts the
 * server and polls until it answers, returning null if it cannot be started or never responds.
 * HasScheduledOrRunningJobsAsync connects first, then reports true if any job is listed or any job
 * run's test list is unfinished.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.LocalExecution.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Services.Common.Exceptions;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.LocalExecution
{
	public class LocalSchedulingServer : ISchedulingServer
	{
		public async Task<IExecutionManagerCommunicationLayer> ConnectToSchedulingServerAsync()
		{
			var commLayer = new ExecutionManagerCommunicationLayer(new Uri(Communicator.DefaultServiceUrl), new SerializerService(), new HttpClient(), new StatusCodeToExceptionMapper(new ServiceExecutionException[]
			{
				new NoDronesRegisteredException(),
				new StorageNotReachableException(),
				new SourceControlNotReachableException()
			}));

			// An exception escaping the steps below is only logged, and the communication layer is
			// still returned.
			try
			{
				bool serverAlreadyRunning = false;

				//try to ping the server...
				try
				{
					await commLayer.Ping();
					serverAlreadyRunning = true;
				}
				catch (Exception)
				{
					TraceInfo.Error.WriteLine("Initial schedule server ping failed");
				}

				if (!serverAlreadyRunning)
				{
					//could not Ping--attempt to launch the server...
					if (!await SchedulingClient.StartIfNotRunningAsync())
					{
						TraceInfo.Error.WriteLine("Unable to run local test list");
						// Null tells callers no usable connection exists.
						return null;
					}

					//try to ping the server up to 30 times w/ 1 second delays in between...
					bool newlyLaunchedServerResponding = false;

					// At most 30 pings with one second waited after each failure, so a newly
					// launched server gets about 30 seconds to answer.
					for (int x = 0; x < 30; x++)
					{
						try
						{
							await commLayer.Ping();
							newlyLaunchedServerResponding = true;
							break;
						}
						catch (Exception)
						{
						}

						await Task.Delay(1000);
					}

					if (!newlyLaunchedServerResponding)
					{
						TraceInfo.Error.WriteLine("Tried to launch scheduling server, but it did not respond in a timely manner--aborting test list queue.");
						return null;
					}
				}
			}
			catch (Exception ex)
			{
				TraceInfo.Error.ReportException(ex, "Unable to get a connection to the scheduling server");
			}

			return commLayer;
		}

		public async Task<bool> HasScheduledOrRunningJobsAsync()
		{
			bool hasRunningOrScheduledJobs = false;

			try
			{
				// A null proxy makes the next call throw, so the catch logs it and false is
				// returned.
				var proxy = await ConnectToSchedulingServerAsync();

				var scheduledJobs = await proxy.GetJobsAsync();
				// Any listed job answers true at once, so job runs are fetched only when no jobs
				// exist.
				if (scheduledJobs.Count() > 0)
				{
					return true;
				}
				else
				{
					var scheduledRuns = await proxy.GetJobRunsAsync();
					// The shared flag only ever goes from false to true, so one unfinished run is
					// enough.
					Parallel.ForEach(scheduledRuns.Values, (status) =>
					{
						if (!status.IsTestlistFinished)
						{
							hasRunningOrScheduledJobs = true;
						}
					});					
				}
			}
			catch (Exception ex)
			{
				TraceInfo.Error.ReportException(ex, "Unable to determine if scheduler has scheduled or running jobs");
				return hasRunningOrScheduledJobs;
			}

			return hasRunningOrScheduledJobs;
		}
	}
}
