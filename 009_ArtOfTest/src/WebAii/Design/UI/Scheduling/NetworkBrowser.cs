using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Lists the computers of the local network (the workstations and servers that the network's browse service
    /// knows, through NetServerEnum), for the user to pick the machine of a scheduling server.
    /// </summary>
    internal class NetworkBrowser
    {
        private const int MAX_PREFERRED_LENGTH = -1;
        private const int SV_TYPE_WORKSTATION = 0x00000001;
        private const int SV_TYPE_SERVER = 0x00000002;
        private const int NERR_Success = 0;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SERVER_INFO_100
        {
            public int sv100_platform_id;
            public string sv100_name;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetServerEnum(string servername, int level, out IntPtr bufptr, int prefmaxlen,
            out int entriesread, out int totalentries, int servertype, string domain, IntPtr resume_handle);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// The names of the computers found (empty when the browse service answers with an error).
        /// </summary>
        public ObservableCollection<string> getNetworkComputers()
        {
            var computers = new ObservableCollection<string>();
            IntPtr buffer = IntPtr.Zero;
            try
            {
                int entriesRead, totalEntries;
                int result = NetServerEnum(null, 100, out buffer, MAX_PREFERRED_LENGTH, out entriesRead, out totalEntries,
                    SV_TYPE_WORKSTATION | SV_TYPE_SERVER, null, IntPtr.Zero);
                if (result == NERR_Success)
                {
                    int size = Marshal.SizeOf(typeof(SERVER_INFO_100));
                    for (int i = 0; i < entriesRead; i++)
                    {
                        var info = (SERVER_INFO_100)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SERVER_INFO_100));
                        computers.Add(info.sv100_name);
                    }
                }
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                {
                    NetApiBufferFree(buffer);
                }
            }
            return computers;
        }
    }
}
