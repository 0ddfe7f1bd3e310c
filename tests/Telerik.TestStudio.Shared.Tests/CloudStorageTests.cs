using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Serialization;
using Telerik.TestStudio.Shared.Serialization.Cloud;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Xunit;

namespace Telerik.TestStudio.Shared.Tests
{
    public class CloudStorageTests
    {
        private static readonly Dictionary<string, string> CloudTokens = new CloudTypeSerializationSchemaSettings(null).MemberInjectionTokens;

        // Job: a document goes to the storage as multipart (JSON data, then each attachment), with
        // the field list, query, sort keys, unwind field and total-count request in headers; the
        // attachment streams are closed once it is sent.
        [Fact]
        public async Task SessionSendsDocumentAttachmentsAndQueryHeaders()
        {
            using (var server = new CaptureServer())
            {
                var session = new CloudStorageSession(server.Uri);
                var attachment = new MemoryStream(Encoding.UTF8.GetBytes("PNGDATA"));
                var document = new StorageDocument<ProjectFile>
                {
                    Data = new ProjectFile { Id = Guid.NewGuid(), Name = "Login" },
                    Attachments = new List<IBinaryStorageDocument> { new CloudBinaryStorageDocument { Filename = "shot.png", StreamData = attachment } },
                };

                var response = await session.GetResponse<StorageDocument<ProjectFile>, ProjectFile>(HttpMethod.Post, server.Uri + "v1/tests", CancellationToken.None, document,
                    new List<string> { "Name", "Size" }, new CloudTypeSerializationSchemaSettings(() => new JsonSerializerSettings()),
                    d => d.Data.Name == "Login", "Name desc", "Steps", true);

                Assert.True(response.IsSuccessStatusCode);
                Assert.False(attachment.CanRead);
                var request = Assert.Single(server.Requests);
                Assert.Equal("POST /v1/tests", request.Item1);
                Assert.Equal("Name,Size", request.Item2["fields"]);
                Assert.Equal("{ \"Data.__value.Name\" : \"Login\" }", request.Item2["Query"]);
                Assert.Equal("{\"Data.__value.Steps.__value.Name\":-1}", request.Item2["Sort-Keys"]);
                Assert.Equal("Data.__value.Steps", request.Item2["Unwind-Field"]);
                Assert.Equal("true", request.Item2["Provide-Total-Count"]);
                Assert.StartsWith("multipart/mixed", request.Item2["Content-Type"]);
                Assert.True(request.Item3.IndexOf("\"Name\":\"Login\"") < request.Item3.IndexOf("PNGDATA"));
                Assert.Contains("filename=\"shot.png\"", request.Item3);
            }
        }

        [Fact]
        public async Task CancelledSessionSendsNothing()
        {
            using (var server = new CaptureServer())
            {
                var response = await new CloudStorageSession(server.Uri).GetResponse<StorageDocument<ProjectFile>, ProjectFile>(HttpMethod.Get, server.Uri + "v1/tests", new CancellationToken(true));

                Assert.Null(response);
                Assert.Empty(server.Requests);
            }
        }

        [Fact]
        public void QueryJoinsComparisonsAndFormatsCapturedValues()
        {
            var builder = new CloudStorageQueryBuilder();
            var id = Guid.NewGuid();

            Assert.Equal("{ $and : [ { \"Data.__value.Name\" : \"a\\\"b\" }, { \"Data.__value.Size\" : { $gt : 3 } } ] }",
                builder.BuildQueryFromExpression<StorageDocument<ProjectFile>, bool>(d => d.Data.Name == "a\"b" && d.Data.Size > 3, CloudTokens));
            Assert.Equal("{ $or : [ { \"Data.Id\" : \"" + id + "\" }, { \"Data.Size\" : { $lte : 0 } } ] }",
                builder.BuildQueryFromExpression<StorageDocument<ProjectFile>, bool>(d => d.Data.Id == id || d.Data.Size <= 0));
        }

        [Fact]
        public void QueryWritesNullCapturedMembersAndInvariantNumbers()
        {
            var builder = new CloudStorageQueryBuilder();
            var file = new ProjectFile { Name = "a" };
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("{ \"Data.Name\" : null }", builder.BuildQueryFromExpression<StorageDocument<ProjectFile>, bool>(d => d.Data.Name == null));
                Assert.Equal("{ \"Data.Name\" : \"a\" }", builder.BuildQueryFromExpression<StorageDocument<ProjectFile>, bool>(d => d.Data.Name == file.Name));
                Assert.Equal("{ \"Item1\" : { $gt : 2.5 } }", builder.BuildQueryFromExpression<Tuple<double>, bool>(t => t.Item1 > 2.5));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData("Name desc,Date", false, null, "{\"Data.Name\":-1, \"Data.Date\":1}")]
        [InlineData("Name DESC, ,Size", true, null, "{\"Data.__value.Name\":1, \"Data.__value.Size\":1}")]
        [InlineData("Name", true, "Steps", "{\"Data.__value.Steps.__value.Name\":1}")]
        [InlineData("", true, null, "")]
        public void SortingKeys(string keys, bool cloudTokens, string unwind, string expected)
        {
            Assert.Equal(expected, new CloudStorageSortingKeysBuilder().BuildSortingKeysFromExpression(keys, cloudTokens ? CloudTokens : null, unwind));
        }

        [Theory]
        [InlineData(new[] { 2, 3 }, false)]
        [InlineData(new[] { 2, 1 }, true)]
        public void CloudStorageNeedsEntitlementOne(int[] entitlements, bool authorized)
        {
            var account = new CloudAccount { Entitlements = Array.ConvertAll(entitlements, e => new EntitlementObject { EntitlementId = e }) };

            Assert.Equal(authorized, account.IsAuthorizedForCloudStorage());
            Assert.False(new CloudAccount().IsAuthorizedForCloudStorage());
        }

        [Fact]
        public void LightTransportsReadTheirFieldsFromTheSparseFieldSet()
        {
            var testList = JsonConvert.DeserializeObject<LightTestListTransport>("{\"__value\":{\"Id\":\"x\",\"TestListName\":\"Smoke\"}}");
            var runResult = JsonConvert.DeserializeObject<LightRunResultTransport>("{\"__value\":{\"PassedCount\":4,\"FailedCount\":1}}");

            Assert.Equal("Smoke", testList.TestListName);
            Assert.Equal(4, runResult.PassedCount);
            Assert.Equal(1, runResult.FailedCount);
            Assert.Throws<KeyNotFoundException>(() => runResult.NotRunCount);
        }

        [Fact]
        public void ContractResolverTakesRequiredMembersFromTheFormatter()
        {
            var formatter = new TelerikJsonMediaTypeFormatter();
            formatter.RequiredMemberSelector = new RequiredName("Size");

            var json = JsonConvert.SerializeObject(new ProjectFile { Name = "a" }, new JsonSerializerSettings { ContractResolver = formatter.SerializerSettings.ContractResolver, DefaultValueHandling = DefaultValueHandling.Ignore });

            Assert.Equal("{\"Name\":\"a\",\"Size\":0}", json);
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<ProjectFile>("{\"Name\":\"a\"}", formatter.SerializerSettings));
        }

        [Fact]
        public void RequiredMemberHoldingNullIsWrittenAsNull()
        {
            var formatter = new TelerikJsonMediaTypeFormatter();
            formatter.RequiredMemberSelector = new RequiredName("Name");

            Assert.Contains("\"Name\":null", JsonConvert.SerializeObject(new ProjectFile(), formatter.SerializerSettings));
        }

        [Fact]
        public async Task RepositoryPassesTheCallersTokenOn()
        {
            using (var server = new CaptureServer())
            {
                var repository = new CloudStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(new CloudStorageSession(server.Uri), "tests", "1");
                var cancelled = new CancellationToken(true);

                Assert.Empty(await repository.All(cancelled));
                Assert.Null(await repository.GetSingle(d => d.Data.Name == "a", cancelled));
                Assert.Empty(server.Requests);
            }
        }

        private class RequiredName : System.Net.Http.Formatting.IRequiredMemberSelector
        {
            private readonly string _name;

            public RequiredName(string name) { _name = name; }

            public bool IsRequiredMember(System.Reflection.MemberInfo member) => member.Name == _name;
        }
    }
}
