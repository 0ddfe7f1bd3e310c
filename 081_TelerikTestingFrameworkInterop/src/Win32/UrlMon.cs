using System;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
    public static class URLMON
    {
        /// <summary>
        /// fEnable is a default-marshalled bool, so it travels as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("urlmon.dll", CharSet = CharSet.Unicode)]
        public extern static HRESULT CoInternetSetFeatureEnabled(INTERNETFEATURELIST FeatureEntry, CoInternetSetFeatureCode dwFlags, bool fEnable);

        /// <summary>
        /// The answer is in the HRESULT itself rather than an out parameter, so callers compare
        /// against the success codes instead of testing only for failure.
        /// </summary>
        [DllImport("urlmon.dll", CharSet = CharSet.Unicode)]
        public extern static HRESULT CoInternetIsFeatureEnabled(INTERNETFEATURELIST FeatureEntry, CoInternetGetFeatureCode dwFlags);

        [DllImport("urlmon.dll", CharSet = CharSet.Unicode)]
        public extern static HRESULT CoInternetIsFeatureEnabledForUrl(INTERNETFEATURELIST FeatureEntry, CoInternetGetFeatureCode dwFlags, string szURL, IInternetSecurityManager pSecMgr);

        [DllImport("urlmon.dll", CharSet = CharSet.Unicode)]
        public extern static HRESULT CoInternetIsFeatureEnabledForIUri(INTERNETFEATURELIST FeatureEntry, CoInternetGetFeatureCode dwFlags, IUri pIUri, IInternetSecurityManagerEx2 pSecMgr);

        [DllImport("urlmon.dll", CharSet = CharSet.Unicode)]
        public extern static HRESULT CoInternetIsFeatureZoneElevationEnabled(string szFromURL, string szToURL, IInternetSecurityManager pSecMgr, CoInternetGetFeatureCode dwFlags);

        /// <summary>
        /// dwReserved is pointer-sized and is passed as zero.
        /// </summary>
        [DllImport("urlmon.dll", CharSet = CharSet.Unicode)]
        public extern static HRESULT CreateUri(string pwzURI, Uri_CREATE dwFlags, UIntPtr dwReserved, out IUri ppURI);
    }

    /// <summary>
    /// Several flags come in opposing pairs, such as CANONICALIZE with NO_CANONICALIZE and
    /// IE_SETTINGS with NO_IE_SETTINGS, and a pair is not meant to be set together.
    /// </summary>
    public enum Uri_CREATE : uint
    {
        Uri_CREATE_ALLOW_RELATIVE = 0x00000001,
        Uri_CREATE_ALLOW_IMPLICIT_WILDCARD_SCHEME = 0x00000002,
        Uri_CREATE_ALLOW_IMPLICIT_FILE_SCHEME = 0x00000004,
        Uri_CREATE_NOFRAG = 0x00000008,
        Uri_CREATE_NO_CANONICALIZE = 0x00000010,
        Uri_CREATE_CANONICALIZE = 0x00000100,
        Uri_CREATE_FILE_USE_DOS_PATH = 0x00000020,
        Uri_CREATE_DECODE_EXTRA_INFO = 0x00000040,
        Uri_CREATE_NO_DECODE_EXTRA_INFO = 0x00000080,
        Uri_CREATE_CRACK_UNKNOWN_SCHEMES = 0x00000200,
        Uri_CREATE_NO_CRACK_UNKNOWN_SCHEMES = 0x00000400,
        Uri_CREATE_PRE_PROCESS_HTML_URI = 0x00000800,
        Uri_CREATE_NO_PRE_PROCESS_HTML_URI = 0x00001000,
        Uri_CREATE_IE_SETTINGS = 0x00002000,
        Uri_CREATE_NO_IE_SETTINGS = 0x00004000,
        Uri_CREATE_NO_ENCODE_FORBIDDEN_CHARACTERS = 0x00008000,
    }

    /// <summary>
    /// Native VARIANT_BOOL true is -1 (all bits set), not 1; any nonzero value written here other
    /// than -1 may not be read as TRUE.
    /// </summary>
    public enum VARIANT_BOOL : short
    {
        TRUE = -1,          // VARIANT_TRUE
        FALSE = 0           // VARIANT_FALSE
    }

    /// <summary>
    /// Several names share a value (EXTRA_INFO with BROWSER_MODE, DONT_SIMPLIFY with NO_META), so
    /// converting a value back to its name gives only one of them.
    /// </summary>
    [Flags]
    public enum UrlEscapeFlags : uint
    {
        URL_UNESCAPE = 0x10000000,  // unescape only
        URL_ESCAPE_UNSAFE = 0x20000000,  // escape unsafe characters only

        URL_PLUGGABLE_PROTOCOL = 0x40000000,  // old flag for plugability

        URL_WININET_COMPATIBILITY = 0x80000000,  // legacy Wininet mode (shlwapi v5/IE4-6)

        URL_DONT_ESCAPE_EXTRA_INFO = 0x02000000,  // don't convert bytes > 127 in URI extra-info (#-symbol or ?-symbol part of URL) 

        URL_DONT_UNESCAPE_EXTRA_INFO = 0x02000000,  // old name for above (prior shlwapi v6, defined for compat)
        URL_BROWSER_MODE = 0x02000000, // old name for above (prior shlwapi v6, defined for compat)

        URL_ESCAPE_SPACES_ONLY = 0x04000000,  // legacy mode flag, don't escape anything except spaces
        URL_DONT_SIMPLIFY = 0x08000000,  // don't simplify "foo/bar/../bar"

        URL_NO_META = 0x08000000,  // old name for above (prior shlwapi v6, defined for compat)

        URL_UNESCAPE_INPLACE = 0x00100000,  // modify the source string in place

        URL_CONVERT_IF_DOSPATH = 0x00200000,  // if a dos path, convert to file:

        URL_UNESCAPE_HIGH_ANSI_ONLY = 0x00400000,  // for IE5 & IE6b1, UNESCAPEHIGH is broken

        URL_INTERNAL_PATH = 0x00800000,  // convert path component of file:// urls to the shell internal format "Shell.{CLSID}\filename"

        URL_FILE_USE_PATHURL = 0x00010000,  // Convert non-explicit files to file: URLs

        URL_DONT_UNESCAPE = 0x00020000,  // all of these will force unescaping to not take place

        URL_ESCAPE_AS_UTF8 = 0x00040000,  // assume source is in utf-8 unless a codepage is provided

        URL_ESCAPE_PERCENT = 0x00001000,  // url escape '%' characters (normally left unescaped)
        URL_ESCAPE_SEGMENT_ONLY = 0x00002000,  // do not escape any '/' characters
    }
}
