/*
 * Supplies the cloud storage URI through a task, so callers await it rather than reading a fixed
 * value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Telerik.TestStudio.Interfaces.Storage.Cloud
{
    [
    SuppressMessage("Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Sam is still working on cleaning up documentation."),
    ]
    public interface ICloudStorageUriProvider
    {
        Task<Uri> GetStorageUriAsync();
    }
}
