/*
 * A license session tied to a replaceable cloud account, with an asynchronous call that refreshes
 * the account's session.
 */
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace Telerik.TestStudio.Interfaces.Storage.Cloud
{
    [
    SuppressMessage("Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Sam is still working on cleaning up documentation."),
    ]
    public interface ICloudLicenseSession
    {
        ICloudAccount Account { get; set; }
        Task RefreshAccountSessionAsync();
    }
}
