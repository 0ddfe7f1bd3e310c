/*
 * Reads install settings from a fixed key under HKLM. Each property access queries the registry
 * again through RegistryHelper.GetKeyValue; nothing is cached, so a value changed at run time is
 * seen on the next read.
 */
using System.Security.Principal;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.Common
{
    public static class RegistryConstants
    {
        const string TestStudioHive = @"HKLM\SOFTWARE\Telerik\TestStudio";

        public static string BinPath
        {
            get
            {
                return RegistryHelper.GetKeyValue(TestStudioHive, "BinPath");
            }
        }

        public static string LogFolderPath
        {
            get
            {
                return RegistryHelper.GetKeyValue(TestStudioHive, "LogFolder");
            }
        }
    }
}
