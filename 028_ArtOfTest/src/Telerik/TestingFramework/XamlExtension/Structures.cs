namespace ArtOfTest.Common.Win32.Structures
{
    /// <summary>
    /// GetWindowLong indexes.
    /// </summary>
    internal enum WindowLongFlags
    {
        GWL_EXSTYLE = -20,
        GWL_STYLE = -16
    }

    /// <summary>
    /// Window style bits.
    /// </summary>
    internal enum WindowStyleFlags : uint
    {
        WS_POPUP = 0x80000000
    }

    /// <summary>
    /// GetWindow relations.
    /// </summary>
    internal enum GetWindowCmd : uint
    {
        GW_OWNER = 4
    }

    /// <summary>
    /// GetDeviceCaps indexes.
    /// </summary>
    internal enum DeviceCap
    {
        VERTRES = 10,
        DESKTOPVERTRES = 117
    }
}
