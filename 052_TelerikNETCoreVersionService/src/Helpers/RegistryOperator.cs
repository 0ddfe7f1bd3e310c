/*
 * Reads value names from a subkey of one registry root and returns an empty list when the subkey
 * is absent instead of failing.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace Telerik.NETCore.VersionService.Helpers
{
    internal class RegistryOperator : IRegistryOperator
    {
        private RegistryKey registry;

        private RegistryOperator(RegistryKey registry)
        {
            this.registry = registry;
        }

        /// <summary>
        /// Each access builds a new instance over HKEY_LOCAL_MACHINE. The constructor is private,
        /// so this is the only way to get one.
        /// </summary>
        public static RegistryOperator LocalMachine
        {
            get
            {
                return new RegistryOperator(Registry.LocalMachine);
            }
        }

        public IList<string> GetValueNames(string registryKeyPath)
        {
            IList<string> valueNames = new List<string>();

            var subKey = this.registry.OpenSubKey(registryKeyPath);
            if(subKey == null)
            {
                return valueNames;
            }

            valueNames = subKey.GetValueNames();
            return valueNames;
        }
    }
}
