using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A place holder structure for label information used when configuring standard annotations.
    /// </summary>
    public struct ChartAnnotationLabelDefinition
    {
        /// <summary>
        /// Sentinel value telling "no label configured" apart from a definition whose fields all
        /// happen to hold defaults.
        /// </summary>
        internal static ChartAnnotationLabelDefinition Default = new ChartAnnotationLabelDefinition { isDefault = true };
        /// <summary>
        /// Only Default sets this; any instance built with new or an object initializer keeps
        /// false, even with every field empty.
        /// </summary>
        private bool isDefault;

        /// <summary>
        /// Gets or sets the Format of the label.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the Template (also known as a content presenter) of the label.
        /// </summary>
        public DataTemplate Template { get; set; }

        ///<summary>
        /// Gets or sets the default visual Style of the label. Represents only the visual side of the label and will be TargetType override of the Style to Label.
        ///</summary>
        public Style DefaultVisualStyle { get; set; }

        /// <summary>
        /// Gets or sets the Location of the label.
        /// </summary>
        public ChartAnnotationLabelLocation Location { get; set; }

        /// <summary>
        /// Gets or sets the HorizontalAlignment of the label.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or sets the VerticalAlignment of the label.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Gets or sets the HorizontalOffset of the label.
        /// </summary>
        public double HorizontalOffset { get; set; }

        /// <summary>
        /// Gets or sets the VerticalOffset of the label.
        /// </summary>
        public double VerticalOffset { get; set; }
        
        internal bool IsDefault
        {
            get
            {
                return this.isDefault;
            }
        }
    }
}
