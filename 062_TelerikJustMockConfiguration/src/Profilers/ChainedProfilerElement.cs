using System.Configuration;
using Microsoft.Win32;

namespace Telerik.JustMock.Configuration.Profilers
{
    /// <summary>
    /// An element keyed in a ConfigurationElementCollection.
    /// </summary>
    public interface IKeyedElement
    {
        string Key { get; }
    }

    /// <summary>
    /// A profiler that can be chained with CodeWeaver.
    /// </summary>
    internal interface IChainedProfiler
    {
        bool IsLinked { get; set; }

        bool IsInstalled { get; }
    }

    /// <summary>
    /// Base of every chained profiler element: name (the key), product group and bitness, and
    /// registry access in the element's own registry view.
    /// </summary>
    internal abstract class ChainedProfilerElement : ConfigurationElement, IKeyedElement, IChainedProfiler
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("product", IsRequired = true)]
        public string Product
        {
            get { return (string)this["product"]; }
            set { this["product"] = value; }
        }

        [ConfigurationProperty("is64Bit", IsRequired = false, DefaultValue = false)]
        public bool Is64Bit
        {
            get { return (bool)this["is64Bit"]; }
            set { this["is64Bit"] = value; }
        }

        public string Key
        {
            get { return this.Name; }
        }

        public abstract bool IsLinked { get; set; }

        public abstract bool IsInstalled { get; }

        public virtual bool IsSupported
        {
            get { return true; }
        }

        private RegistryView View
        {
            get { return this.Is64Bit ? RegistryView.Registry64 : RegistryView.Registry32; }
        }

        internal string ReadRegistryString(RegistryHive hive, string key, string valueName)
        {
            return RegistryHelper.ReadRegistryString(hive, this.View, key, valueName);
        }

        internal bool WriteRegistryString(RegistryHive hive, string key, string valueName, string value)
        {
            return RegistryHelper.WriteRegistryString(hive, this.View, key, valueName, value);
        }

        internal void DeleteRegistryValue(RegistryHive hive, string key, string valueName)
        {
            RegistryHelper.DeleteRegistryValue(hive, this.View, key, valueName);
        }

        internal void DeleteRegistryKey(RegistryHive hive, string key)
        {
            RegistryHelper.DeleteRegistryKey(hive, this.View, key);
        }
    }
}
