using System;
using System.Net;
using ArtOfTest.WebAii.Messaging.Http;

namespace ArtOfTest.WebAii.HttpProxy
{
    /// <summary>
    /// ArtOfTest.WebAii.HttpProxy.exe [port [address]]: runs the proxy until Enter is pressed.
    /// On Windows the system proxy found is kept as next hop, and the system proxy is pointed at
    /// this one until it stops.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // This proxy relays plain HTTP only, so it has no certificate to install.
            if (args.Length > 0 && args[0] == HttpProxyConstants.InstallCertificateArg)
            {
                return;
            }

            int port = args.Length > 0 ? Int32.Parse(args[0]) : 9001;
            IPAddress address = args.Length > 1 ? IPAddress.Parse(args[1]) : IPAddress.Loopback;

            AOTHttpProxy proxy = new AOTHttpProxy(address, port);
            proxy.Start();

            IEProxySettings systemProxy = null;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                systemProxy = WinINETInterop.GetSystemProxy();
                if (systemProxy != null)
                {
                    proxy.SetNextHopProxy(systemProxy);
                }
                WinINETInterop.InstallSystemProxy(address.ToString(), port);
            }

            Console.WriteLine("Proxy listening on {0}:{1}; press Enter to stop.", address, port);
            Console.ReadLine();

            if (systemProxy != null)
            {
                WinINETInterop.InstallSystemProxy(systemProxy);
            }
            proxy.Stop();
        }
    }
}
