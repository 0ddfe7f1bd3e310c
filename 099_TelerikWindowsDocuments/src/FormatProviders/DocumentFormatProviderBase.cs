using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// Provides common implementation for interface members.
    /// </summary>
    public abstract class DocumentFormatProviderBase : IDocumentFormatProvider
    {
        #region Properties

        /// <summary>
        /// The name of the format.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// A collection of all the <see cref="IDocumentFormatProvider"/> extensions.
        /// </summary>
        public abstract IEnumerable<string> SupportedExtensions { get; }

        /// <summary>
        /// Gets whether this <see cref="IDocumentFormatProvider"/> supports import.
        /// </summary>
        public abstract bool CanImport { get; }

        /// <summary>
        /// Gets whether this <see cref="IDocumentFormatProvider"/> supports export.
        /// </summary>
        public abstract bool CanExport { get; }

        /// <summary>
        /// The description of the file for the Dialog filter.
        /// </summary>
        public virtual string FilesDescription
        {
            get
            {
                // Built from the first extension with its dots removed and upper-cased, for
                // example ".docx" gives "DOCX Files". A provider with no extensions throws here
                // unless it overrides this property.
                return this.SupportedExtensions.First().Trim('.').ToUpper() + " Files";
            }
        }

        #endregion

        #region Public members

        /// <summary>
        /// Import a <see cref="RadDocument"/> from a <see cref="Stream"/>.
        /// Called by <see cref="IDocumentFormatProvider.Import(Stream)"/>.
        /// </summary>
        /// <param name="input">The Stream to import from.</param>
        /// <returns>A new <see cref="RadDocument"/> initialzed from the format.</returns>
        public abstract RadDocument Import(Stream input);

        /// <summary>
        /// Export a <see cref="RadDocument"/> to a <see cref="Stream"/>.
        /// Called by <see cref="IDocumentFormatProvider.Export(RadDocument, Stream)"/>.
        /// </summary>
        /// <param name="document">The document to export.</param>
        /// <param name="output">The Stream to export to.</param>
        public abstract void Export(RadDocument document, Stream output);

        /// <summary>
        /// Import a <see cref="RadDocument"/> from a <see cref="byte"/> array.
        /// </summary>
        /// <param name="input">The array to import from.</param>
        /// <returns>A new <see cref="RadDocument"/> initialzed from the format.</returns>
        public virtual RadDocument Import(byte[] input)
        {
            // The stream is disposed once import returns, so an implementation must not keep a
            // reference to it.
            using (var ms = new MemoryStream(input))
            {
                return this.Import(ms);
            }
        }

        /// <summary>
        /// Export a <see cref="RadDocument"/> to a <see cref="Byte"/> array.
        /// </summary>
        /// <param name="document">The document to export.</param>
        /// <returns>A <see cref="Byte"/> array with the exported document.</returns>
        public virtual byte[] Export(RadDocument document)
        {
            // The layout is finished before export, since the exporter may read measured values
            // from the document.
            document.EnsureDocumentMeasuredAndArranged();

            using (MemoryStream ms = new MemoryStream())
            {
                this.Export(document, ms);
                return ms.ToArray();
            }
        }
        #endregion
    }
}
