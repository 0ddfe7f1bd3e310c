/*
 * Holds the options and event hooks for HTML import. The importer raises these events through the
 * internal methods so user code can supply images, take over or inspect UI container creation, and
 * influence font substitution. The two boolean options have no constructor, so both start false.
 * Each raiser does nothing when no handler is attached.
 */
using System;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlImportSettings
    {
        public event EventHandler<LoadImageEventArgs> LoadImageFromUrl;

        public bool UseDefaultStylesheetForFontProperties { get; set; }

        public bool UseHtmlHeadingStyles { get; set; }

        /// <summary>
        /// The internal entry point forwards to the protected virtual method. A subclass can
        /// therefore override how image loading is raised while the importer keeps calling the same
        /// method.
        /// </summary>
        internal void CallOnLoadImageEvent(LoadImageEventArgs args)
        {
            this.OnLoadImageEvent(args);
        }

        /// <summary>
        /// An override that skips the base call stops LoadImageFromUrl subscribers from being
        /// invoked.
        /// </summary>
        protected virtual void OnLoadImageEvent(LoadImageEventArgs args)
        {
            if (this.LoadImageFromUrl != null)
            {
                this.LoadImageFromUrl(this, args);
            }
        }

        public event EventHandler<InlineUIContainerImportingEventArgs> InlineUIContainerImporting;

        /// <summary>
        /// Handlers receive the args before a container exists and can set Handled to signal they
        /// created it themselves.
        /// </summary>
        internal void OnInlineUIContainerImporting(InlineUIContainerImportingEventArgs e)
        {
            if (this.InlineUIContainerImporting != null)
            {
                this.InlineUIContainerImporting(this, e);
            }
        }

        public event EventHandler<InlineUIContainerImportedEventArgs> InlineUIContainerImported;

        /// <summary>
        /// Raised with the container that was already built, so handlers can only inspect it
        /// through the read-only args.
        /// </summary>
        internal void OnInlineUIContainerImported(InlineUIContainerImportedEventArgs e)
        {
            if (this.InlineUIContainerImported != null)
            {
                this.InlineUIContainerImported(this, e);
            }
        }

        public event EventHandler<FloatingUIContainerImportingEventArgs> FloatingUIContainerImporting;

        internal void OnFloatingUIContainerImporting(FloatingUIContainerImportingEventArgs e)
        {
            if (this.FloatingUIContainerImporting != null)
            {
                this.FloatingUIContainerImporting(this, e);
            }
        }

        public event EventHandler<FloatingUIContainerImportedEventArgs> FloatingUIContainerImported;

        internal void OnFloatingUIContainerImported(FloatingUIContainerImportedEventArgs e)
        {
            if (this.FloatingUIContainerImported != null)
            {
                this.FloatingUIContainerImported(this, e);
            }
        }

        public event EventHandler<FontSubstitutingEventArgs> FontSubstituting;

        /// <summary>
        /// Handlers share one args instance, so whatever the last subscriber leaves in it is what
        /// the importer reads back.
        /// </summary>
        internal void OnFontSubstituting(FontSubstitutingEventArgs e)
        {
            if (this.FontSubstituting != null)
            {
                this.FontSubstituting(this, e);
            }
        }
    }
}
