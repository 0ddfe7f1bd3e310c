using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq;

namespace Telerik.JustMock.Configuration.Profilers
{
    internal class JustMockConfiguration : ConfigurationSection
    {
        private Product[] products;

        internal static JustMockConfiguration GetConfiguration()
        {
            // When the "JustMock" section is absent, an empty section is returned, so callers see
            // empty collections rather than null.
            return ConfigurationManager.GetSection("JustMock") as JustMockConfiguration ?? new JustMockConfiguration();
        }

        /// <summary>
        /// Gets the collection that acts as the master list of chained profiler elements provided.
        /// </summary>
        [ConfigurationProperty("ComRegistrationHijackedProfilers")]
        [ConfigurationCollection(typeof(ConfigurationElementCollection<ComServerRegistrationHijacker>))]
        internal ConfigurationElementCollection<ComServerRegistrationHijacker> ComRegistrationHijackedProfilers
        {
            get
            {
                return (ConfigurationElementCollection<ComServerRegistrationHijacker>)this["ComRegistrationHijackedProfilers"];
            }
        }

        [ConfigurationProperty("TransparentIntegrationProfilers")]
        [ConfigurationCollection(typeof(ConfigurationElementCollection<TransparentIntegrator>))]
        internal ConfigurationElementCollection<TransparentIntegrator> TransparentIntegrationProfilers
        {
            get
            {
                return (ConfigurationElementCollection<TransparentIntegrator>)this["TransparentIntegrationProfilers"];
            }
        }

        [ConfigurationProperty("MiscellaneousProfilers")]
        [ConfigurationCollection(typeof(ConfigurationElementCollection<CustomChainedProfiler>))]
        internal ConfigurationElementCollection<CustomChainedProfiler> MiscellaneousProfilers
        {
            get
            {
                return (ConfigurationElementCollection<CustomChainedProfiler>)this["MiscellaneousProfilers"];
            }
        }

        /// <summary>
        /// <para>Returns an element which describes the necessary data for enabling or disabling chained profilers.
        /// This element represents a set of chained profilers all of which MUST be either set or unset.
        /// This way, we guarantee that the unvelidable MEF composition won't fail.</para>
        /// <para>As such, do not present to the user each and every chained profiler's configuration options, but instead
        /// assign each data elements which correlates to a real, human set of expectations for enabling or disabling
        /// chained profilers for a whole product.</para>
        /// </summary>
        public IList<Product> Products
        {
            get
            {
                // Built once per section instance. IsSupported is evaluated only here.
                if (this.products == null)
                {
                    // All three element kinds are grouped by Product name, so one product can mix
                    // registration redirects, integrations and custom profilers.
                    var possibilities = this.ComRegistrationHijackedProfilers.Cast<ChainedProfilerElement>()
                        .Concat(this.TransparentIntegrationProfilers.Cast<ChainedProfilerElement>())
                        .Concat(this.MiscellaneousProfilers.Cast<ChainedProfilerElement>())
                        .Where(p => p.IsSupported)
                        .GroupBy(p => p.Product);
                    this.products = possibilities.Select(g => new Product(g.Key, g.ToArray())).ToArray();
                }

                return this.products;
            }
        }

        public bool SetLinked(string productName, bool isLinked)
        {
            var prod = this.Products.FirstOrDefault(p => string.Equals(p.Name, productName, StringComparison.OrdinalIgnoreCase));
            // Returns false and changes nothing for an unknown name (matched case-insensitively)
            // or for a product with no installed profiler.
            var ret = prod != null && prod.ProductInstalled;

            if (ret)
            {
                prod.ProductLinked = isLinked;
            }

            return ret;
        }

        public void UnlinkAll()
        {
            foreach (var prod in this.Products)
            {
                // Unlinking touches every profiler, installed or not, so leftovers from
                // uninstalled tools are cleared too.
                prod.ProductLinked = false;
            }
        }
    }

    internal class Product : INotifyPropertyChanged
    {
        private bool productLinkModified;

        internal Product(string name, IEnumerable<ChainedProfilerElement> profilers)
        {
            this.Name = name;
            this.Profilers = profilers;
        }

        public string Name { get; private set; }

        public IEnumerable<ChainedProfilerElement> Profilers { get; private set; }

        public bool? ProductLinked
        {
            get
            {
                // Tri-state result: false when nothing is linked, and true when some profiler is
                // linked and every profiler is either linked or not installed. Otherwise it is
                // null. For example, one linked, one not installed and one installed-but-unlinked
                // gives null.
                var q = this.Profilers.All(p => p.IsLinked || !p.IsInstalled);
                return this.Profilers.Any(p => p.IsLinked) ? q ? (bool?)true : null : (bool?)false;
            }

            set
            {
                bool modified = false;
                foreach (var profiler in this.Profilers)
                {
                    // Linking skips profilers that are not installed, while unlinking reaches all
                    // of them.
                    if (profiler.IsInstalled || value == false)
                    {
                        modified = modified || profiler.IsLinked != value;
                        // Assigning null throws here, since only true or false can be applied.
                        profiler.IsLinked = value.Value;
                    }
                }

                // The flag is only ever raised here, never cleared by a later change back.
                if (modified)
                {
                    this.ProductLinkModified = true;
                }

                // An empty property name tells listeners that every property may have changed.
                this.RaisePropertyChanged(string.Empty);
            }
        }

        public bool ProductLinkModified
        {
            get
            {
                return this.productLinkModified;
            }

            set
            {
                this.productLinkModified = value;
                this.RaisePropertyChanged(string.Empty);
            }
        }

        public bool ProductInstalled
        {
            get
            {
                return this.Profilers.Any(p => p.IsInstalled);
            }
        }

        public void Refresh()
        {
            this.RaisePropertyChanged("ProductLinked");
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
