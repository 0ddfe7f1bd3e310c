using System;
using System.ServiceModel;

namespace Telerik.JustMock.Configuration.Elevation
{
    static class BindingFactory
    {
        internal static NetNamedPipeBinding CreateBinding()
        {
            // Pipe traffic is encrypted and signed. Timeouts of Int32.MaxValue ms (about 24.8
            // days) keep slow elevated operations from timing out.
            return new NetNamedPipeBinding
            {
                Security = { Mode = NetNamedPipeSecurityMode.Transport, Transport = { ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign } },
                SendTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue),
                ReceiveTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue)
            };
        }	
    }

}
