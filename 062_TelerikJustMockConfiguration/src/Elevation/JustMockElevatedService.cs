using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace Telerik.JustMock.Configuration.Elevation
{
    /// <summary>
    /// File operations that need administrator rights, done by an elevated process for the
    /// configuration tool.
    /// </summary>
    [ServiceContract]
    internal interface IJustMockElevatedService
    {
        [OperationContract]
        void DeleteFile(string path);

        [OperationContract]
        void CreateDirectory(string path);

        [OperationContract]
        void CreateSymbolicLink(string linkPath, string targetPath);
    }

    internal class JustMockElevatedService : IJustMockElevatedService
    {
        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public void CreateSymbolicLink(string linkPath, string targetPath)
        {
            // Flag 0: the target is a file.
            if (!NativeMethods.CreateSymbolicLink(linkPath, targetPath, 0))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        private static class NativeMethods
        {
            [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            [return: MarshalAs(UnmanagedType.I1)]
            internal static extern bool CreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, int dwFlags);
        }
    }

    /// <summary>
    /// Hands out the channel to the elevated service, over the named-pipe binding of
    /// BindingFactory.
    /// </summary>
    internal static class JustMockElevatedServiceLocator
    {
        internal const string Address = "net.pipe://localhost/Telerik.JustMock.Configuration.Elevation";

        private static readonly Lazy<IJustMockElevatedService> instance = new Lazy<IJustMockElevatedService>(
            () => new ChannelFactory<IJustMockElevatedService>(BindingFactory.CreateBinding(), new EndpointAddress(Address)).CreateChannel());

        internal static IJustMockElevatedService Instance
        {
            get { return instance.Value; }
        }
    }
}
