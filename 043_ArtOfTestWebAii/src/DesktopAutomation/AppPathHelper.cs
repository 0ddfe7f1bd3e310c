/*
 * Marks an app user model ID by putting a fixed prefix in front of it and recognises that prefix,
 * with a case-sensitive check. A null input counts as unmarked. Encode adds the prefix only once,
 * so encoding twice has no further effect. Extract removes the prefix, or returns null when the
 * prefix is absent.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    class AppPathHelper
    {
        private const string AppUserModelIdPrefix = @"$aumid$";

        internal static bool IsDesktopAppUserModelId(string path)
        {
            return path?.StartsWith(AppUserModelIdPrefix) ?? false;
        }

        internal static string ExtractDesktopAppUserModelId(string path)
        {
            if (IsDesktopAppUserModelId(path))
                return path.Substring(AppUserModelIdPrefix.Length);

            return null;
        }

        internal static string EncodeDesktopAppUserModelId(string appUserModelId)
        {
            if (!IsDesktopAppUserModelId(appUserModelId))
                return AppUserModelIdPrefix + appUserModelId;

            return appUserModelId;
        }
    }
}
