using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Telerik.Windows.Documents.UI.Extensibility;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// Finds the format provider for a file extension among the providers the composition (MEF) exports as
    /// IDocumentFormatProvider. The providers are composed once and kept until the composition changes.
    /// </summary>
    public static class DocumentFormatProvidersManager
    {
        private static IDocumentFormatProvider[] providersFromMef;

        /// <summary>
        /// The provider whose supported extensions hold <paramref name="extension"/> (with or without its dot, in any
        /// case), or null.
        /// </summary>
        public static IDocumentFormatProvider GetProviderByExtension(string extension)
        {
            string wanted = extension.TrimStart('.');
            return DocumentFormatProvidersManager.GetProvidersFromMef()
                .FirstOrDefault(provider => provider.SupportedExtensions.Any(e => string.Equals(e.TrimStart('.'), wanted, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Forgets all known providers; they are composed again when next asked for.
        /// </summary>
        internal static void ClearAllFormatProviders()
        {
            DocumentFormatProvidersManager.providersFromMef = null;
        }

        /// <summary>
        /// Forgets the providers composed from the old composition container.
        /// </summary>
        internal static void InvalidateProvidersFromMef()
        {
            DocumentFormatProvidersManager.providersFromMef = null;
        }

        private static IEnumerable<IDocumentFormatProvider> GetProvidersFromMef()
        {
            if (DocumentFormatProvidersManager.providersFromMef == null)
            {
                ProviderImports imports = new ProviderImports();
                RadCompositionInitializer.SatisfyImports(imports);
                DocumentFormatProvidersManager.providersFromMef = imports.Providers ?? new IDocumentFormatProvider[0];
            }

            return DocumentFormatProvidersManager.providersFromMef;
        }

        private class ProviderImports
        {
            [ImportMany(typeof(IDocumentFormatProvider))]
            public IDocumentFormatProvider[] Providers { get; set; }
        }
    }
}
