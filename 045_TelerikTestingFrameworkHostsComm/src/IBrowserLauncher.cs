/*
 * WCF contract whose known-type attribute lets the interface parameter deserialize as
 * LauncherOptions.
 */
using System.ServiceModel;

namespace Telerik.TestingFramework.Hosts.Common
{
    [ServiceContract]
    [ServiceKnownType(typeof(LauncherOptions))]
    public interface IBrowserLauncher
    {
        [OperationContract]
        void LaunchBrowser(ILauncherOptions launchOptions);
    }
}
