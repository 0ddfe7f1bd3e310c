/*
 * Abstracts reading the value names under a registry key path.
 */
using System.Collections.Generic;

namespace Telerik.NETCore.VersionService.Helpers
{
    public interface IRegistryOperator
    {
        IList<string> GetValueNames(string registryKeyPath);
    }
}
