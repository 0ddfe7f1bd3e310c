using SynoNia.Xaml.Controls.PdfViewer.Dialogs;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Filters;
using Telerik.Windows.Documents.Utilities;

namespace SynoNia.Xaml.Controls.PdfViewer.Extensibility
{
    /// <summary>
    /// Provides central place that manages the PdfViewer settings
    /// </summary>
    public static class ExtensibilityManager
    {
        private static UILayersBuilder layersBuilder;
        private static UILayersBuilder printLayersBuilder;

        private static IFindDialog findDialog;
        private static ISignaturePropertiesDialog signaturePropertiesdDialog;
        private static ISignSignatureDialog signSignatureDialog;
        private static IPasswordRequiredDialog passwordRequiredDialog;

        static ExtensibilityManager()
        {
            // Default of 2000; the property is nullable, so callers may set it to null.
            ExtensibilityManager.MaxImageSize = 2000;
        }

        /// <summary>
        /// Gets or sets the maximum export image size.
        /// Default settings is 2000
        /// </summary>
        public static int? MaxImageSize { get; set; }

    #region Store Dialogs

        /// <summary>
        /// Registers the find dialog.
        /// </summary>
        /// <param name="findDialog">The find dialog.</param>
        public static void RegisterFindDialog(IFindDialog findDialog)
        {
            ExtensibilityManager.findDialog = findDialog;
        }

        /// <summary>
        /// Registers the signature properties dialog.
        /// </summary>
        /// <param name="signaturePropertiesDialog">The signature properties dialog.</param>
        public static void RegisterSignaturePropertiesDialog(ISignaturePropertiesDialog signaturePropertiesDialog)
        {
            ExtensibilityManager.signaturePropertiesdDialog = signaturePropertiesDialog;
        }

        /// <summary>
        /// Registers the sign signature dialog.
        /// </summary>
        /// <param name="signSignatureDialog">The sign signature dialog.</param>
        public static void RegisterSignSignatureDialog(ISignSignatureDialog signSignatureDialog)
        {
            ExtensibilityManager.signSignatureDialog = signSignatureDialog;
        }

        /// <summary>
        /// Registers the password required dialog.
        /// </summary>
        /// <param name="passwordRequiredDialog">The dialog.</param>
        public static void RegisterPasswordRequiredDialog(IPasswordRequiredDialog passwordRequiredDialog)
        {
            ExtensibilityManager.passwordRequiredDialog = passwordRequiredDialog;
        }

    #endregion

        /// <summary>
        /// Registers the UI layers builder.
        /// </summary>
        /// <param name="layersBuilder">The layers builder.</param>
        public static void RegisterLayersBuilder(UILayersBuilder layersBuilder)
        {
            // Null is rejected here, while RegisterPrintLayersBuilder accepts null and so restores
            // the fallback to the normal builder.
            Guard.ThrowExceptionIfNull(layersBuilder, "layersBuilder");
            ExtensibilityManager.layersBuilder = layersBuilder;
        }

        /// <summary>
        /// Register the UI layers builder used when printing the document.
        /// </summary>
        /// <param name="printLayersBuilder">The print layers builder.</param>
        public static void RegisterPrintLayersBuilder(UILayersBuilder printLayersBuilder)
        {
            ExtensibilityManager.printLayersBuilder = printLayersBuilder;
        }

        /// <summary>
        /// Registers a custom filter.
        /// </summary>
        /// <param name="filter">The filter which will be added to the filters list.</param>
        public static void RegisterFilter(IPdfFilter filter)
        {
            FiltersManager.RegisterFilter(filter);
        }

        /// <summary>
        /// Without a registered builder a new default one is returned on every call, so no state
        /// carries between calls.
        /// </summary>
        internal static UILayersBuilder GetLayersBuilder()
        {
            if (ExtensibilityManager.layersBuilder != null)
            {
                return ExtensibilityManager.layersBuilder;
            }
            return new UILayersBuilder();
        }

        /// <summary>
        /// Falls back to the main layers builder, so printing uses the same layers unless a print
        /// builder is registered.
        /// </summary>
        internal static UILayersBuilder GetPrintLayersBuilder()
        {
            if (ExtensibilityManager.printLayersBuilder != null)
            {
                return ExtensibilityManager.printLayersBuilder;
            }
            return ExtensibilityManager.GetLayersBuilder();
        }

        /// <summary>
        /// Returns null until a dialog is registered; callers must handle a missing dialog.
        /// </summary>
        internal static IFindDialog GetFindDialog()
        {
            return ExtensibilityManager.findDialog;
        }

        internal static ISignaturePropertiesDialog GetSignaturePropertiesdDialog()
        {
            return ExtensibilityManager.signaturePropertiesdDialog;
        }

        internal static ISignSignatureDialog GetSignSignatureDialog()
        {
            return ExtensibilityManager.signSignatureDialog;
        }

        internal static IPasswordRequiredDialog GetPasswordReqiredDialog()
        {
            return ExtensibilityManager.passwordRequiredDialog;
        }
    }
}
