/*
 * Chooses the MEF container that satisfies imports for objects passed to SatisfyImports. The
 * obsolete Container is used first. Otherwise GetCompostionContainerCallback is asked per part,
 * and a null result is an error. Otherwise a default container is lazily built over Catalog, which
 * itself defaults to a DependencyCatalog for "Telerik.Windows.Documents". Setting any of these to
 * a non-null value discards the default container and tells DocumentFormatProvidersManager to drop
 * providers it obtained from MEF, so the next composition uses the new source.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a RadCompositionInitializer.
    /// </summary>
    public static class RadCompositionInitializer
    {
        /// <summary>
        /// Built on first use from Catalog and kept until CompositionInvalidated clears it.
        /// </summary>
        private static CompositionContainer defaultContainer;
        private static CompositionContainer container;
        private static ComposablePartCatalog catalog;
        private static Func<object, CompositionContainer> getCompositionContainerCallback;

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>The container.</value>
        [Obsolete("Use GetCompostionContainerConatinerCallback.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static CompositionContainer Container
        {
            get
            { 
                return container;
            }
            set
            {
                container = value;
                // Assigning null does not invalidate, so the existing default container and MEF
                // providers stay as they were.
                if (value != null)
                {
                    CompositionInvalidated();
                }
            }
        }

        /// <summary>
        /// Gets or sets the GetCompostionContainerCallback.
        /// </summary>
        /// <value>The GetCompostionContainerCallback.</value>
        public static Func<object, CompositionContainer> GetCompostionContainerCallback
        {
            get
            {
                return getCompositionContainerCallback;
            }
            set
            {
                getCompositionContainerCallback = value;
                if (value != null)
                {
                    CompositionInvalidated();
                }
            }
        }

        /// <summary>
        /// Gets or sets the catalog.
        /// </summary>
        /// <value>The catalog.</value>
        public static ComposablePartCatalog Catalog
        {
            get
            {
                if (RadCompositionInitializer.catalog == null)
                {
                    // Created lazily on first read, so a catalog assigned before any read means
                    // the default one is never built.
                    RadCompositionInitializer.catalog = new DependencyCatalog("Telerik.Windows.Documents");
                }
                return RadCompositionInitializer.catalog;
            }
            set
            {
                // A null catalog is rejected, so the getter's lazy default applies only when no
                // catalog has been set yet.
                Guard.ThrowExceptionIfNull(value, "Catalog");

                RadCompositionInitializer.catalog = value;
                CompositionInvalidated();
            }
        }

        /// <summary>
        /// Composes the parts of the specified part.
        /// </summary>
        /// <param name="part">The part.</param>
        public static void SatisfyImports(object part)
        {
            // In design mode nothing is composed and no argument check runs, so even a null part
            // returns quietly.
            if (TelerikUtils.IsInDesignMode())
            {
                return;
            }

            if (part == null)
            {
                throw new ArgumentNullException("part");
            }

            CompositionContainer usedContainer = null;
            if (RadCompositionInitializer.Container != null)
            {
                usedContainer = RadCompositionInitializer.Container;
            }

            if (usedContainer == null && RadCompositionInitializer.GetCompostionContainerCallback != null)
            {
                // The callback receives the part, so different parts can be composed from
                // different containers.
                usedContainer = RadCompositionInitializer.GetCompostionContainerCallback.Invoke(part);
                if (usedContainer == null)
                {
                    throw new InvalidOperationException("RadCompositionInitializer.GetCompostionContainerCallback returned null");
                }
            }

            if (usedContainer == null)
            {
                if (RadCompositionInitializer.defaultContainer == null)
                {
                    RadCompositionInitializer.defaultContainer = new CompositionContainer(RadCompositionInitializer.Catalog);
                }

                usedContainer = RadCompositionInitializer.defaultContainer;
            }

            // The object is wrapped as an attributed part and its imports are filled once; later
            // catalog changes do not recompose it.
            ComposablePart composablePart = AttributedModelServices.CreatePart(part);
            usedContainer.SatisfyImportsOnce(composablePart); 
        }

        internal static void ReturnToInitialState()
        {
            // These setters skip invalidation for null values, hence the explicit
            // CompositionInvalidated call that follows. The catalog itself is not reset.
            RadCompositionInitializer.Container = null;
            RadCompositionInitializer.GetCompostionContainerCallback = null;
            CompositionInvalidated();

            DocumentFormatProvidersManager.ClearAllFormatProviders();
        }

        private static void CompositionInvalidated()
        {
            // Dropping the default container forces the next SatisfyImports to build a new one
            // from the current Catalog.
            RadCompositionInitializer.defaultContainer = null;
            DocumentFormatProvidersManager.InvalidateProvidersFromMef();
        }
    }
}
