using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using S3Store;
using Telerik.TestStudio.Aws;
using Telerik.TestStudio.Aws.ObjectModel;
using Xunit;

namespace Telerik.TestStudio.Aws.Tests
{
	/// <summary>
	/// The connector talks to the S3 stand-in on 127.0.0.1: the SDK's own endpoint setting
	/// (AWS_ENDPOINT_URL_S3) points every client it creates there.
	/// </summary>
	[Collection("Release.AllowInternalBuilds")]
	public class ConnectorTests : IDisposable
	{
		private readonly S3Server server = new S3Server();
		private readonly string previousEndpoint = Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_S3");

		public ConnectorTests()
		{
			Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", server.Url);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", previousEndpoint);
			server.Dispose();
		}

		[Fact]
		public async Task ObjectsArePutListedReadAndDeleted()
		{
			var connector = new Connector("access", "secret");

			Assert.True(await connector.PutObjectAsync("news/2", "second", Constants.NewsBucket));
			Assert.True(await connector.PutObjectAsync("news/1", new MemoryStream(Encoding.UTF8.GetBytes("first")), Constants.NewsBucket));
			Assert.True(await connector.PutReleaseNotesAsync("notes"));

			Assert.Equal(new[] { "news/1", "news/2" }, (await connector.ListObjectKeysAsync(null, 10, Constants.NewsBucket)).ToArray());
			Assert.Equal(new[] { "news/2" }, (await connector.ListObjectKeysAsync("news/1", 10, Constants.NewsBucket)).ToArray());
			Assert.Equal("first", await connector.GetObjectAsync("news/1", Constants.NewsBucket));
			Assert.Equal("notes", await new Connector().GetRelaseNotesAsync());

			Assert.True(await connector.DeleteObjectAsync("news/1", Constants.NewsBucket));
			Assert.Equal(new[] { "news/2" }, (await connector.ListObjectKeysAsync(null, 10, Constants.NewsBucket)).ToArray());
		}

		[Fact]
		public async Task ManifestAndInstallerRoundTrip()
		{
			var connector = new Connector("access", "secret");
			var manifest = new Manifest { Release = "R1", ReleaseVersion = "2.1.3", InternalReleaseVersion = "2.1.10", OfficialChannelKey = "stable/setup.msi", InternalBuildChannelKey = "internal/setup.msi" };
			var installer = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".msi");
			File.WriteAllText(installer, "older download");

			Assert.True(await connector.PutVersionManifestAsync(manifest));
			Assert.True(await connector.PutInstallerAsync("internal/setup.msi", new MemoryStream(new byte[] { 1, 2, 3 })));
			var read = await new Connector().GetVersionManifestAsync();
			Release.AllowInternalBuilds = true;
			var release = new Release(read);
			await new Connector().GetInstallerAsync(release.DownloadChannelKey, installer);

			Assert.Equal(manifest.ToString(), read.ToString());
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(installer));
			File.Delete(installer);
		}
	}
}
