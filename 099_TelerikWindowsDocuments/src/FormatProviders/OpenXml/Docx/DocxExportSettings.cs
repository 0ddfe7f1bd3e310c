using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.OpenXml.Docx
{
    /// <summary>
    /// This class specifies additional settings when exporting to DOCX.
    /// </summary>
    public class DocxExportSettings
    {
        private Model.FieldDisplayMode fieldResultMode;

        /// <summary>
        /// Gets or sets the field display mode. Default mode is <see cref="Model.FieldDisplayMode.Result"/>.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when <see cref="Model.FieldDisplayMode.Code"/> is set as a mode.</exception>
        public Model.FieldDisplayMode FieldResultMode
        {
            get
            {
                return this.fieldResultMode;
            }
            set
            {
                // Code is rejected because export only writes field results, never codes. The
                // constructor goes through this setter, so the default passes the same check.
                if (value == Model.FieldDisplayMode.Code)
                {
                    throw new ArgumentException("FieldDisplayMode.Code is not valid value for FieldResultMode", "FieldResultMode");
                }

                this.fieldResultMode = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocxExportSettings"/> class.
        /// </summary>
        public DocxExportSettings()
        {
            this.FieldResultMode = FieldDisplayMode.Result;
        }
    }
}
