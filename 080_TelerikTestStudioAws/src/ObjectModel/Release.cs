using System;

namespace Telerik.TestStudio.Aws.ObjectModel
{
    /// <summary>
    /// Represents the active release that can be downloaded for the user. If internal builds are allowed and the internal version is newer,
    /// the IsInternal property is True, in which case the internal build keys and links are used.
    /// </summary>
    public class Release
    {
        /// <summary>
        /// Stable values come from here unless IsInternal is true, in which case the internal
        /// fields are used.
        /// </summary>
        readonly Manifest manifest;

        /// <summary>
        /// This setting is static, so it applies to every Release. An instance freezes it when
        /// IsInternal is first read, and later changes do not affect that instance.
        /// </summary>
        public static bool AllowInternalBuilds { get; set; }

        private bool? isInternal;

        public bool IsInternal
        {
            get
            {
                // if the internal release version is higher than the release version and the AllowInternalBuilds property is set, then the current release is Internal.
                if (!this.isInternal.HasValue)
                {
                    // Version compares numerically, so "1.10" > "1.9". Missing components count as
                    // lower, so "2.0.0" > "2.0". A null or unparsable version throws, and the
                    // result is cached only after a successful evaluation.
                    this.isInternal = (AllowInternalBuilds && new Version(this.manifest.InternalReleaseVersion) > new Version(this.manifest.ReleaseVersion));
                }
                return this.isInternal.Value;
            }
        }

        public string ReleaseVersion
        {
            get
            {
                // This is the version that matches DownloadChannelKey.
                if (!this.IsInternal) return this.manifest.ReleaseVersion;
                return this.manifest.InternalReleaseVersion;
            }            
        }

        public string DownloadChannelKey
        {
            get
            {
                // The download channel key depends on wheter or not the update is Internal or not.
                return this.IsInternal ? this.manifest.InternalBuildChannelKey : this.manifest.OfficialChannelKey;
            }            
        }

        public string DownloadLink
        {
            get
            {
                // Create the Download link based on the download channel key.
                const string baseUrl = "https://{0}.s3.amazonaws.com/{1}";
                return string.Format(baseUrl, Constants.TestStudioBucket, this.DownloadChannelKey);
            }
        }

        public string DownloadDevEditionChannelKey
        {
            get
            {
                // The download channel key depends on wheter or not the update is Internal or not.
                return this.IsInternal ? this.manifest.InternalBuildDevEditionChannelKey : this.manifest.OfficialDevEditionChannelKey;
            }
        }

        public string DownloadDevEditionLink
        {
            get
            {
                // Create the Download link based on the download channel key.
                const string baseUrl = "https://{0}.s3.amazonaws.com/{1}";
                // The same URL form and escaping caveat apply as for DownloadLink.
                return string.Format(baseUrl, Constants.TestStudioBucket, this.DownloadDevEditionChannelKey);
            }
        }

        /// <summary>
        /// The manifest is read lazily by the properties and must not be null.
        /// </summary>
        public Release(Manifest manifest)
        {
            this.manifest = manifest;
        }
    }
}
