using System;
using System.Configuration;

namespace Telerik.JustMock.Configuration.Profilers
{
    /// <summary>
    /// Forwards IsLinked and IsInstalled to the IChainedProfiler type named by the "implementation"
    /// attribute.
    /// </summary>
    internal class CustomChainedProfiler : ChainedProfilerElement
    {
        private IChainedProfiler implementation;

        private IChainedProfiler Implementation
        {
            get
            {
                // Created on first use and cached for the lifetime of this element.
                if (this.implementation == null)
                {
                    // The name is resolved only inside this assembly's Profilers namespace. For
                    // example, "DiscoveryEngineMassager" resolves to
                    // Telerik.JustMock.Configuration.Profilers.DiscoveryEngineMassager. The type
                    // needs a constructor that takes this element.
                    var type = typeof(CustomChainedProfiler).Assembly.GetType("Telerik.JustMock.Configuration.Profilers." + this.ImplementationName);
                    this.implementation = (IChainedProfiler)Activator.CreateInstance(type, this);
                }

                return this.implementation;
            }
        }

        /// <summary>
        /// Gets or sets whether the profiler has been links properly with CodeWeaver.
        /// </summary>
        public override bool IsLinked
        {
            get
            {
                return this.Implementation.IsLinked;
            }
            set
            {
                this.Implementation.IsLinked = value;
            }
        }

        /// <summary>
        /// Returns whether the profiler is installed on this machine.
        /// </summary>
        public override bool IsInstalled
        {
            get
            {
                return this.Implementation.IsInstalled;
            }
        }

        [ConfigurationProperty("implementation", IsRequired = true)]
        public string ImplementationName
        {
            get
            {
                return (string)this["implementation"];
            }

            set
            {
                this["implementation"] = value;
            }
        }

        /// <summary>
        /// The implementation parses this value itself, e.g. "32=name;64=name".
        /// </summary>
        [ConfigurationProperty("parameter", IsRequired = false)]
        public string Parameter
        {
            get
            {
                return (string)this["parameter"];
            }

            set
            {
                this["parameter"] = value;
            }
        }

        [ConfigurationProperty("studio", IsRequired = false)]
        public string Studio
        {
            get
            {
                return (string)this["studio"];
            }

            set
            {
                this["studio"] = value;
            }
        }

        [ConfigurationProperty("edition", IsRequired = false, DefaultValue = "Enterprise")]
        public string Edition
        {
            get
            {
                return (string)this["edition"];
            }

            set
            {
                this["edition"] = value;
            }
        }
    }
}
