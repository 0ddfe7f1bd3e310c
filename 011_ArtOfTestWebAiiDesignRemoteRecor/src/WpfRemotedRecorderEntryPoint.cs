// moved as it stood out of RemotedRecorderEntryPoint.cs: the WPF recorder's entry point builds while the IE ones wait
using System;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    public static class WpfRemotedRecorderEntryPoint
    {
        public static int Connect(String hwndString)
        {
            WpfRemoteRecorder.WpfConnectInternal(hwndString);
            return 0;
        }
    }
}
