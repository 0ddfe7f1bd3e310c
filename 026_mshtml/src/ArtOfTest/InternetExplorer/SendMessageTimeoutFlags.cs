/*
 * Bit flags for SendMessageTimeout options, which can be combined with bitwise OR.
 */
namespace ArtOfTest.InternetExplorer
{
    [System.Flags]
    internal enum SendMessageTimeoutFlags : uint
    {
        SMTO_NORMAL = 0x0,
        SMTO_BLOCK = 0x1,
        SMTO_ABORTIFHUNG = 0x2,
        SMTO_NOTIMEOUTIFNOTHUNG = 0x8
    }

}
