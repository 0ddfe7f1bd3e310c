/*
 * Runs a separate local PDF viewer server process, uploads PDFs to it and builds URLs that open
 * them in its viewer page. Control goes over a named-pipe WCF channel (pdfViewerServerProxy),
 * which is used to read the server's HTTP port and to stop it, while file traffic goes over HTTP
 * to localhost on that port. Whether the server is running is judged by a named mutex it holds,
 * not by the channel. GetServerBaseUrl calls Start whenever the host is down or the channel does
 * not answer, so the HTTP methods launch or reconnect the server on demand, and Start hooks
 * AppDomain unload to Stop.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using Telerik.TestingFramework.Hosts.Common;

namespace ArtOfTest.WebAii.Messaging.Process
{
    internal class PdfViewerProvisioner
    {
        /// <summary>
        /// Executable name, combined with the registry bin path when the server is launched.
        /// </summary>
        private readonly string PDFViewerServerExeName = "Telerik.TestStudio.PdfViewerServer.exe";

        /// <summary>
        /// Port picked at launch and passed to the server as its only command-line argument; URLs
        /// use the port the server reports through GetPort instead.
        /// </summary>
        private int pdfViewerServerPort;

        /// <summary>
        /// Named-pipe control channel; null until a channel is opened, and Stop aborts it and
        /// resets it to null.
        /// </summary>
        private ClientProxy<IPDFViewerServerHost> pdfViewerServerProxy;

        private string serverBaseUrl => @"http://localhost:";

        internal void Start()
        {
            AppDomain.CurrentDomain.DomainUnload += CurrentDomainDomainUnload;
            // A server that already holds the mutex, such as one launched earlier, is reused: only
            // a missing, faulted or closed channel is reopened, and no second process is started.
            if (IsHostUp())
            {
                if (this.pdfViewerServerProxy == null ||
                    this.pdfViewerServerProxy.State == CommunicationState.Faulted ||
                    this.pdfViewerServerProxy.State == CommunicationState.Closed)
                {
                    StartCommunicationChannel();
                }
                return;
            }

            // No running server: launch one and retry until its channel answers or five attempts
            // fail.
            this.EnsureWorkingPDFViewerServerHost();
        }

        internal bool IsPdfPresent(string fileName)
        {
            try
            {
                using (var ro = new HttpClient())
                {
                    // The async GET runs on the thread pool and is waited on synchronously, so the
                    // blocking wait does not depend on the caller's synchronization context.
                    HttpResponseMessage result = Task.Run(async () =>
                    {
                        // GetServerBaseUrl may launch or reconnect the server before this request
                        // is sent.
                        return await ro.GetAsync(
                            $"{this.GetServerBaseUrl()}/api/pdf/IsFilePresent/?filename={fileName}")
                                                                     .ConfigureAwait(false);
                    })
                    .ConfigureAwait(false).GetAwaiter().GetResult();

                    // Only 200 OK counts as present; any other status, or any exception, gives
                    // false.
                    return result.StatusCode == System.Net.HttpStatusCode.OK;
                }
            } catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                return false;
            }
        }

        internal string GetPdfUrl(string filePath)
        {
            // Only the file name is used, e.g. C:\docs\report #1.pdf becomes report #1.pdf, then
            // report 1.pdf, which is not a well-formed relative URI because of the space and so is
            // escaped to report%201.pdf.
            string file = Path.GetFileName(filePath);
            // In a URL '#' would start a fragment and cut off the file name; PreparePdf strips it
            // the same way, so the uploaded name and the URL name match.
            file = this.RemoveHashTag(file);
            if (!Uri.IsWellFormedUriString(file, UriKind.Relative))
            {
                file = Uri.EscapeDataString(file);
            }

            return this.GetServerBaseUrl() + @"/testStudioPdfViewer.html?file=" + file;
        }

        internal void PreparePdf(string filePath)
        {
            try
            {
                // A missing file is only traced: nothing is uploaded and no exception escapes.
                if (!File.Exists(filePath))
                {
                    TraceInfo.TestStudio.WriteLine("PDF file not found");
                    return;
                }

                // Stays empty if every read attempt fails, and the empty content is still
                // uploaded.
                var buffer = new byte[0];

                // Reads are retried on IOException with 100 ms between tries; other exceptions
                // fall to the outer catch.
                int fileOpenAttempts = 5; // Try to read the file 5 times, if it fails show an error msg.
                for (int i = 1; i <= fileOpenAttempts; i++)
                {
                    try
                    {
                        buffer = File.ReadAllBytes(filePath);
                        break;
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(100);
                    }

                    // Logged only after the fifth failed read; a successful read breaks out of the
                    // loop before reaching this line.
                    TraceInfo.TestStudio.WriteLineIf(i == fileOpenAttempts, "Unable to open PDF from file system.");
                }

                var fileName = Path.GetFileName(filePath);

                fileName = this.RemoveHashTag(fileName);

                using (var client = new HttpClient())
                {
                    using (var formData = new MultipartFormDataContent())
                    {
                        using (var byteArrayContent = new ByteArrayContent(buffer))
                        {
                            // The part has an empty field name and the '#'-stripped file name,
                            // which is the same name GetPdfUrl later puts in the viewer URL.
                            byteArrayContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data");
                            byteArrayContent.Headers.ContentDisposition.Name = "";
                            byteArrayContent.Headers.ContentDisposition.FileName = fileName;

                            byteArrayContent.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
                            formData.Add(byteArrayContent);

                            // Blocks until the upload completes; any exception is reported by the
                            // catch below rather than thrown.
                            var result = client.PostAsync($"{this.GetServerBaseUrl()}/api/pdf/post", formData).Result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.PdfViewerServer.ReportException(ex, "Unable to upload the PDF file to PDFViewerServer.");
            }
        }

        internal void Stop()
        {
            // Nothing to stop when the mutex shows no running server.
            if (!this.IsHostUp())
            {
                return;
            }

            try
            {
                // A server started before this instance connected has no channel yet, so one is
                // opened just to send Stop.
                if (this.pdfViewerServerProxy == null)
                {
                    this.StartCommunicationChannel();
                }

                // A faulted channel cannot carry calls, so the Stop call is skipped and only the
                // wait below applies.
                if (this.pdfViewerServerProxy.State != CommunicationState.Faulted)
                {
                    try
                    {
                        this.pdfViewerServerProxy.Proxy.Stop();
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex, "Failed to stop the PDF Viewer Server!");
                    }
                }

                if (this.pdfViewerServerProxy != null)
                {
                    // Abort tears the channel down without a close handshake; clearing the field
                    // makes the next Start open a fresh channel.
                    this.pdfViewerServerProxy.Abort();
                    this.pdfViewerServerProxy = null;
                }

                // Polls up to 200 times at 100 ms, about 20 seconds, for the server to release its
                // mutex.
                for (int i = 0; i < 200; i++)
                {
                    if (!this.IsHostUp())
                    {
                        return;
                    }

                    Thread.Sleep(100);
                }

                // This timeout is caught just below and only reported.
                throw new TimeoutException("Maximum time for stopping the PDF Viewer Server was exceeded.");
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Failed to stop the PDF Viewer Server!");
            }
        }

        private string GetServerBaseUrl()
        {
            // Makes sure a server is running with a channel that answers before asking it over the
            // pipe for its port.
            if (!this.IsHostUp() || !this.ProbePDFServerHost())
            {
                this.Start();
            }

            return this.serverBaseUrl + this.pdfViewerServerProxy.Proxy.GetPort();
        }

        private void StartCommunicationChannel()
        {
            // Only builds the proxy at the fixed pipe address; it does not check that the server
            // answers.
            var pipeBinding = new NetNamedPipeBinding();
            this.pdfViewerServerProxy = new ClientProxy<IPDFViewerServerHost>(pipeBinding, new EndpointAddress(HostsConstants.PDFViewerServerAddress));
        }

        private void EnsureWorkingPDFViewerServerHost()
        {
            var pipeBinding = new NetNamedPipeBinding();

            // Each of up to five attempts launches a process, opens a channel and probes it with
            // GetPort; a failed attempt aborts the channel, kills the process tree and waits 2 s,
            // so up to 10 s of launch wait plus 2 s per attempt can pass before the
            // TimeoutException.
            for (int attempt = 0; attempt < 5; attempt++)
            {
                System.Diagnostics.Process pdfViewerServerProcess = null;
                try
                {
                    pdfViewerServerProcess = this.LaunchPDfViewerServerProcess();
                    this.pdfViewerServerProxy = new ClientProxy<IPDFViewerServerHost>(pipeBinding, new EndpointAddress(HostsConstants.PDFViewerServerAddress));

                    if (this.ProbePDFServerHost())
                    {
                        // On success the process is left running, and only the proxy is kept, not
                        // the Process object.
                        return;
                    }

                    TraceInfo.Execution.WriteLine("Could not launch working pdf viewer server host. Will repeat operation.");
                    this.pdfViewerServerProxy.Abort();
                }
                catch (Exception ex)
                {
                    // A launch or channel exception is reported and counts as one failed attempt.
                    TraceInfo.PdfViewerServer.ReportException(ex);
                }

                if (pdfViewerServerProcess != null)
                {
                    pdfViewerServerProcess.KillProcessTree();
                }

                Thread.Sleep(2000);
            }

            throw new TimeoutException("Could not launch working pdf viewer server host.");
        }

        private System.Diagnostics.Process LaunchPDfViewerServerProcess()
        {
            string exeFilePath = Path.Combine(RegistryConstants.BinPath, this.PDFViewerServerExeName);

            TraceInfo.PdfViewerServer.WriteLine("Starting a web api server which hosts the pdf viewer resources");

            // The port range is read from the server executable's own configuration file.
            var config = ConfigurationManager.OpenExeConfiguration(exeFilePath);
            int minPort = 0;
            int maxPort = 0;

            // When both bounds parse, a free port inside that range is chosen.
            if (int.TryParse(config.AppSettings.Settings["PdfViewerServerMinPort"].Value, out minPort) &&
                int.TryParse(config.AppSettings.Settings["PdfViewerServerMaxPort"].Value, out maxPort))
            {
                this.pdfViewerServerPort = Telerik.TestStudio.Core.Common.Utils.GetFreePortInRange(minPort, maxPort);
            }

            // Zero means no port came from the range, so any free port is used instead.
            if (this.pdfViewerServerPort == 0)
            {
                this.pdfViewerServerPort = Telerik.TestStudio.Core.Common.Utils.GetFreePort();
            }

            var psi = new ProcessStartInfo
            {
                Arguments = this.pdfViewerServerPort.ToString(),
                CreateNoWindow = true,
                FileName = exeFilePath,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            var clientSvcProcessHost = new System.Diagnostics.Process();
            clientSvcProcessHost.StartInfo = psi;
            // UseShellExecute must be false for output redirection; BeginOutputReadLine then reads
            // standard output asynchronously with no handler attached, so the child cannot block
            // on a full output pipe.
            clientSvcProcessHost.StartInfo.UseShellExecute = false;
            clientSvcProcessHost.StartInfo.RedirectStandardOutput = true;

            clientSvcProcessHost.Start();
            clientSvcProcessHost.BeginOutputReadLine();

            // Returns after the wait even if the server never comes up; the caller's probe decides
            // whether the launch worked.
            this.WaitForPDFServerHost();

            return clientSvcProcessHost;
        }

        private void WaitForPDFServerHost()
        {
            // Checks the mutex up to 50 times at 200 ms, about 10 seconds, and returns silently on
            // timeout.
            for (int i = 50; i > 0; i--)
            {
                if (this.IsHostUp())
                {
                    break;
                }

                Thread.Sleep(200);
            }
        }

        private bool IsHostUp()
        {
            // The server holds this named mutex while up, so failing to acquire it at once means
            // it is running. If acquired here, it is released before the handle is disposed.
            using (var isUpMutex = new Mutex(false, HostsConstants.PDFViewerServerIsUpMutexName))
            {
                bool acquired;
                try
                {
                    acquired = isUpMutex.WaitOne(0);
                }
                catch (AbandonedMutexException)
                {
                    // An abandoned mutex means its previous owner ended without releasing it; the
                    // wait still grants ownership, so the server counts as down.
                    acquired = true;
                }

                if (acquired)
                {
                    isUpMutex.ReleaseMutex();
                }

                return !acquired;
            }
        }

        private bool ProbePDFServerHost()
        {
            try
            {
                // Only a channel that exists and is neither faulted nor closed is tried; a GetPort
                // round trip proves the server answers, and any exception counts as no answer.
                if (this.pdfViewerServerProxy != null
                    && this.pdfViewerServerProxy.State != CommunicationState.Faulted
                    && this.pdfViewerServerProxy.State != CommunicationState.Closed)
                {
                    this.pdfViewerServerProxy.Proxy.GetPort();
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
            }

            return false;
        }

        private void CurrentDomainDomainUnload(object sender, EventArgs e)
        {
            // Stopping on AppDomain unload keeps the server process from outliving the domain that
            // launched it.
            if (sender is AppDomain)
            {
                this.Stop();
            }
        }

        /// <summary>
        /// Removes every '#', e.g. a#b#.pdf becomes ab.pdf; a name without '#' is returned
        /// unchanged.
        /// </summary>
        private string RemoveHashTag(string fileName)
        {
            if (fileName.Contains("#"))
            {
                fileName = fileName.Replace("#", string.Empty);
            }

            return fileName;
        }
    }
}
