using Telerik.TestStudio.Aws.ObjectModel;
using Xunit;

namespace Telerik.TestStudio.Aws.Tests
{
	[Collection("Release.AllowInternalBuilds")]
	public class ReleaseTests
	{
		[Theory]
		[InlineData(true, "2.1.10", "2.1.9", true)]
		[InlineData(true, "2.0", "2.0.0", false)]
		[InlineData(true, "2.0.0", "2.0", true)]
		[InlineData(false, "3.0", "2.0", false)]
		public void InternalReleaseOnlyWhenAllowedAndNewer(bool allowInternal, string internalVersion, string releaseVersion, bool isInternal)
		{
			var manifest = new Manifest
			{
				ReleaseVersion = releaseVersion,
				InternalReleaseVersion = internalVersion,
				OfficialChannelKey = "stable/setup.msi",
				InternalBuildChannelKey = "internal/setup.msi",
				OfficialDevEditionChannelKey = "stable/dev.msi",
				InternalBuildDevEditionChannelKey = "internal/dev.msi"
			};
			Release.AllowInternalBuilds = allowInternal;
			var release = new Release(manifest);

			Assert.Equal(isInternal, release.IsInternal);
			Assert.Equal(isInternal ? internalVersion : releaseVersion, release.ReleaseVersion);
			Assert.Equal(isInternal ? "internal/setup.msi" : "stable/setup.msi", release.DownloadChannelKey);
			Assert.EndsWith(isInternal ? "/internal/dev.msi" : "/stable/dev.msi", release.DownloadDevEditionLink);
		}

		[Fact]
		public void SettingIsFrozenOnFirstRead()
		{
			Release.AllowInternalBuilds = true;
			var release = new Release(new Manifest { ReleaseVersion = "1.0", InternalReleaseVersion = "1.1" });
			Assert.True(release.IsInternal);

			Release.AllowInternalBuilds = false;
			Assert.True(release.IsInternal);
		}
	}
}
