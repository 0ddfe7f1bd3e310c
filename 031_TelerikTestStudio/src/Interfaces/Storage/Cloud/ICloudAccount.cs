/*
 * A cloud account holding a settable token string and answering whether it is authorized for cloud
 * storage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Telerik.TestStudio.Interfaces.Storage.Cloud
{
    [
    SuppressMessage("Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Sam is still working on cleaning up documentation."),
    ]
    public interface ICloudAccount
    {
        string CloudToken { get; set; }
        bool IsAuthorizedForCloudStorage();
    }
}
