/*
 * Sends requests to a remote executor over HTTP: each public method forwards to the base layer's
 * generic Get or Post with a fixed resource name and the result type to read back. The constructor
 * hands the executor address, serializer, HTTP client and status-code mapper straight to the base,
 * so those hold all the shared state and this class adds none.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Telemetry.Execution;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Communication.Transports.HttpV2;
using Telerik.TestStudio.Shared.Execution;
using TestResult = ArtOfTest.WebAii.Design.ProjectModel.TestResult;

namespace ArtOfTest.WebAii.Design.Execution.Communication
{
    public class RemoteExecutorCommunicationLayer :
        BaseCommunicationLayer,
        Interfaces.IRemoteExecutorCommunicationLayer
    {
        public RemoteExecutorCommunicationLayer(
            Uri remoteExecutorUri,
            ISerializerService serializer,
            HttpClient httpClient,
            IStatusCodeToExceptionMapper exceptionMapper)
                : base(remoteExecutorUri, serializer, httpClient, exceptionMapper)
        {
        }

        public async Task<Uri> RunTest(DispatchableGUITest test)
        {
            // Posts the test to RunningTests, and the Uri returned is whatever the base reads from
            // the response.
            return await base.Post<Uri, DispatchableGUITest>("RunningTests", test);
        }

        public async Task<List<TestExecutionStatus>> GetStatus()
        {
            return await base.Get<List<TestExecutionStatus>>("Status");
        }

        public async Task<Dictionary<String, List<String>>> GetTestHistory()
        {
            // Keys and value lists stay as strings from StatusHistory, with no further parsing
            // here.
            return await base.Get<Dictionary<String, List<String>>>("StatusHistory");
        }
    }
}
