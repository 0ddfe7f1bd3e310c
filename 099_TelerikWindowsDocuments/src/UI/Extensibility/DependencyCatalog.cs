using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// The parts of an assembly and of every loaded assembly that references it (so the format providers, dialogs
    /// and dictionaries of the assemblies built on Telerik.Windows.Documents are found without naming them). An
    /// assembly loaded later is taken in when the parts are next asked for; one whose types cannot all be loaded
    /// gives the parts of the types that can.
    /// </summary>
    public class DependencyCatalog : ComposablePartCatalog
    {
        private readonly string assemblyName;
        private readonly object syncRoot = new object();
        private readonly Dictionary<Assembly, ComposablePartCatalog> catalogs = new Dictionary<Assembly, ComposablePartCatalog>();
        private bool isDirty = true;

        public DependencyCatalog(string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
            {
                throw new ArgumentNullException("assemblyName");
            }

            this.assemblyName = assemblyName;
            AppDomain.CurrentDomain.AssemblyLoad += this.CurrentDomain_AssemblyLoad;
        }

        public override IQueryable<ComposablePartDefinition> Parts
        {
            get
            {
                lock (this.syncRoot)
                {
                    if (this.isDirty)
                    {
                        this.Refresh();
                    }

                    return this.catalogs.Values.SelectMany(catalog => catalog.Parts).ToList().AsQueryable();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                AppDomain.CurrentDomain.AssemblyLoad -= this.CurrentDomain_AssemblyLoad;
                lock (this.syncRoot)
                {
                    foreach (ComposablePartCatalog catalog in this.catalogs.Values)
                    {
                        catalog.Dispose();
                    }

                    this.catalogs.Clear();
                }
            }

            base.Dispose(disposing);
        }

        private void Refresh()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (this.catalogs.ContainsKey(assembly) || assembly.IsDynamic || !this.IsDependent(assembly))
                {
                    continue;
                }

                this.catalogs[assembly] = CreateCatalog(assembly);
            }

            this.isDirty = false;
        }

        private bool IsDependent(Assembly assembly)
        {
            AssemblyName name = assembly.GetName();
            if (string.Equals(name.Name, this.assemblyName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return assembly.GetReferencedAssemblies().Any(reference => string.Equals(reference.Name, this.assemblyName, StringComparison.OrdinalIgnoreCase));
        }

        private static ComposablePartCatalog CreateCatalog(Assembly assembly)
        {
            try
            {
                assembly.GetTypes();
                return new AssemblyCatalog(assembly);
            }
            catch (ReflectionTypeLoadException ex)
            {
                return new TypeCatalog(ex.Types.Where(type => type != null));
            }
        }

        private void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            lock (this.syncRoot)
            {
                this.isDirty = true;
            }
        }
    }
}
