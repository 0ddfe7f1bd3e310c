namespace ArtOfTest.Common.Design
{
    using System.Reflection;

    /// <summary>
    /// The version constants.
    /// </summary>
    public static class VersionConstants
    {

        /// <summary>
        /// Dynamically synced with Studio version.
        /// </summary>
        public static readonly string DesignerVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// The version stamped into a test project, kept as a literal so it stays fixed when the
        /// assembly version changes.
        /// </summary>
        public const string ProjectVersion = "2020.1.306.0"; // This is the version field of a test project

        public const string LicenseVersion = "2020.1.331";

        /// <summary>
        /// A null constant; consumers must handle null here rather than parse it as a version.
        /// </summary>
        public const string LicenseBetaExpireVersion = null;
    }
}
