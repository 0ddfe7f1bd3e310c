using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.InternetExplorer
{
    /// <summary>
    /// What the native MIME filter (the injector class registered by FilterUtils) calls on FilterHelper
    /// to get a downloaded Silverlight package back with the automation extension added.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFilterHelper
    {
        void FilterFile(IntPtr inBuf, int inSize, out IntPtr outBuf, out int outSize, out bool didInject);
    }
}
