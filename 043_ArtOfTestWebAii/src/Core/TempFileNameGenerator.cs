/*
 * Returns a new unique path in a fixed temp-folder subdirectory, creating that directory first if
 * it is missing; the file itself is not created.
 */
using System;
using System.IO;

namespace ArtOfTest.WebAii.Core
{
    internal static class TempFileNameGenerator
    {
        const string TempImageFolder = "TestStudioTempImages";
        public static string GetAndEnsureNewTempImageFileName()
        {
            var tempFolder = Path.Combine(Path.GetTempPath(), TempImageFolder);
            if (!Directory.Exists(tempFolder))
                Directory.CreateDirectory(tempFolder);
            return Path.Combine(tempFolder, Guid.NewGuid().ToString());
        }
    }
}
