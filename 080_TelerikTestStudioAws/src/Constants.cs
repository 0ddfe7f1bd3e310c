/*
 * Holds the S3 bucket names and fixed object keys used by the connector and the release model.
 */
namespace Telerik.TestStudio.Aws
{
    public class Constants
    {
        /// <summary>
        /// Default bucket for the manifest, release notes and installers, and the host part of
        /// Release's download links.
        /// </summary>
        public const string TestStudioBucket = "telerik-teststudio";

        public const string VersionManifestKey = "TestStudioVersionManifest";

        public const string ReleaseNotesKey = "TestStudioReleaseNotes";

        public const string InternalReleaseNotesKey = "TestStudioInternalReleaseNotes";

        #region News Constants

        /// <summary>
        /// The news bucket.
        /// </summary>
        public const string NewsBucket = "telerik-teststudio-feeds";

        #endregion News Constants

        #region Dialog Detection Constants

        /// <summary>
        /// The test studio dialog matches manifest key.
        /// </summary>
        public const string DialogMatchesManifestKey = "TestStudioDialogMatchesManifest";

        #endregion Dialog Detection Constants
    }
}
