/*
 * Groups cookie-related integer constants and a cookie-state enumeration in one static class.
 */
namespace ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer
{
    public static class NativeConsts
    {
        public static int INTERNET_COOKIE_HTTPONLY = 8192;
        public static int INTERNET_COOKIE_THIRD_PARTY = 16;

        /// <summary>
        /// Members get implicit values 0 to 5 in declaration order, so reordering or inserting one
        /// changes their numbers.
        /// </summary>
        public enum InternetCookieState
        {
            COOKIE_STATE_UNKNOWN,
            COOKIE_STATE_ACCEPT,
            COOKIE_STATE_PROMPT,
            COOKIE_STATE_LEASH,
            COOKIE_STATE_DOWNGRADE,
            COOKIE_STATE_REJECT,
        }
    }
}
