using Microsoft.UI.Xaml;

namespace SynoNia.Xaml.Controls.PdfViewer.Print
{
    /// <summary>
    /// Represents print service settings.
    /// </summary>
    public class PrintSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintSettings" /> class.
        /// </summary>
        public PrintSettings()
        {
            // Defaults are to prompt for a printer, use the name "Document 1", and apply a margin
            // of 20 on every side.
            this.UseDefaultPrinter = false;
            this.DocumentName = "Document 1";
            this.PageMargins = new Thickness(20);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintSettings"/> class.
        /// </summary>
        /// <param name="documentName">Name of the document.</param>
        /// <param name="useDefaultPrinter">If false the user is prompted to select a printer at print time.</param>
        public PrintSettings(string documentName, bool useDefaultPrinter) : this()
        {
            // This runs after the parameterless constructor, so PageMargins keeps its default of
            // 20.
            this.UseDefaultPrinter = useDefaultPrinter;
            this.DocumentName = documentName;
        }

        /// <summary>
        /// Gets the default value for <see cref="PrintSettings" />. Defaults to a new instance.
        /// </summary>
        public static PrintSettings Default
        {
            get
            {
                // Each access builds a new instance, so changing one Default never affects later
                // ones.
                return new PrintSettings();
            }
        }

        /// <summary>
        /// Gets or sets the name of the document to print.
        /// </summary>
        public string DocumentName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets. If set to false and the printers list is not empty a dialog to select the printer will be shown.
        /// </summary>
        public bool UseDefaultPrinter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the margins.
        /// </summary>
        public Thickness PageMargins
        {
            get;
            set;
        }
    }
}
