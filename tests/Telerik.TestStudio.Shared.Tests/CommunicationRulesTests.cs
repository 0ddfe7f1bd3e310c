using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using System.Web.Http;
using Autofac;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Services.Common.Exceptions;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Storage.Local;
using Xunit;

namespace Telerik.TestStudio.Shared.Tests
{
    public class CommunicationRulesTests
    {
        private static HttpResponseMessage ErrorResponse(int code, HttpError error) =>
            new HttpResponseMessage((HttpStatusCode)code) { Content = new ObjectContent<HttpError>(error, new JsonMediaTypeFormatter()) };

        // The service sends ErrorDictionary; the client's mapper rebuilds the exception from it.
        [Fact]
        public async Task MapperRebuildsAServiceExceptionFromItsErrorBody()
        {
            var sent = new SourceControlNotReachableException(new Uri("http://127.0.0.1:9/tfs"));

            var rebuilt = await Clients.Mapper().GetExceptionFromResponse(ErrorResponse((int)sent.StatusCode, sent.ErrorDictionary));

            var exception = Assert.IsType<SourceControlNotReachableException>(rebuilt);
            Assert.Equal(sent.SourceControlServerUri, exception.SourceControlServerUri);
            Assert.Equal("Unable to reach source control server at: http://127.0.0.1:9/tfs", exception.Message);
        }

        [Fact]
        public async Task MapperLeavesUnknownCodesToTheCaller()
        {
            Assert.Null(await Clients.Mapper().GetExceptionFromResponse(ErrorResponse(500, new HttpError("boom"))));
        }

        [Fact]
        public void MapperRefusesTwoExceptionsWithOneStatusCode()
        {
            Assert.Throws<ArgumentException>(() => new StatusCodeToExceptionMapper(new ServiceExecutionException[] { new NoDronesRegisteredException(), new NoDronesRegisteredException() }));
        }

        // The module registers every service exception of the assembly with the mapper.
        [Fact]
        public async Task ModuleBuildsTheMapperFromAllServiceExceptions()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<SharedModule>();
            using (var container = builder.Build())
            {
                Assert.Equal(5, container.Resolve<IEnumerable<ServiceExecutionException>>().Count());
                Assert.IsType<FileReaderWriterSync>(container.Resolve<IFileReaderWriterSync>());

                var mapper = container.Resolve<IStatusCodeToExceptionMapper>();
                var exception = await mapper.GetExceptionFromResponse(ErrorResponse(551, new HttpError("No test machine is registered.")));
                Assert.Equal("No test machine is registered.", Assert.IsType<NoDronesRegisteredException>(exception).Message);
            }
        }

        [Fact]
        public async Task SemaphoreHandsSlotsToWaitersInOrder()
        {
            var semaphore = new AsyncSemaphore(1);
            await semaphore.WaitOne();
            var first = semaphore.WaitOne();
            var second = semaphore.WaitOne();

            Assert.Equal(2, semaphore.TasksWaitingForResource);
            semaphore.Release();
            Assert.True(first.IsCompleted);
            Assert.False(second.IsCompleted);
            semaphore.Release();
            Assert.True(second.IsCompleted);

            semaphore.Release();
            semaphore.Release();
            Assert.True(semaphore.WaitOne().IsCompleted);
            Assert.True(semaphore.WaitOne().IsCompleted);
            Assert.False(semaphore.WaitOne().IsCompleted);
            Assert.Throws<ArgumentOutOfRangeException>(() => new AsyncSemaphore(0));
        }
    }
}
