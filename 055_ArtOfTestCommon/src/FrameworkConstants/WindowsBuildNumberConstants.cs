/*
 * Named integer build numbers for Windows 10 releases, listed in increasing order, so a build
 * number can be compared with >= against any of them.
 */
namespace ArtOfTest.Common.FrameworkConstants
{
    public class WindowsBuildNumberConstants
    {
        public const int WINDOWS10_FIRST_EDITION_BUILD_NUMBER = 10240;
        public const int WINDOWS10_FALL_UPDATE_BUILD_NUMBER = 10586;
        public const int WINDOWS10_ANNIVERSARY_UPDATE_BUILD_NUMBER = 14393;
        public const int WINDOWS10_CREATORS_UPDATE_BUILD_NUMBER = 15063;
        public const int WINDOWS10_FALL_CREATORS_UPDATE_BUILD_NUMBER = 16299;
        public const int WINDOWS10_APRIL_2018_UPDATE_BUILD_NUMBER = 17134;
        public const int WINDOWS10_OCTOBER_2018_UPDATE_BUILD_NUMBER = 17763;
    }
}
