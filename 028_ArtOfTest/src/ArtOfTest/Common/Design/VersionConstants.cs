/*
 * Holds version strings: DesignerVersion is read once from the running assembly's metadata when
 * the class is first used, and the others are compile-time constants.
 */
using System;
using System.Reflection;

namespace ArtOfTest.Common.Design
{
    public static class VersionConstants
    {
        public static readonly string DesignerVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public const string ProjectVersion = "2022.3.1013.0";
        public const string LicenseVersion = "2022.3.914";
        public const string LicenseBetaExpireVersion = null;
    }
}
