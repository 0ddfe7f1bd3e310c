using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Represents the style formatting properties dialog settings.
    /// </summary>
    public class StyleFormattingPropertiesDialogSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StyleFormattingPropertiesDialogSettings"/> class.
        /// </summary>
        public StyleFormattingPropertiesDialogSettings(bool createNew)
            : this(createNew, false, StyleType.Unknown, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleFormattingPropertiesDialogSettings"/> class.
        /// </summary>
        public StyleFormattingPropertiesDialogSettings(StyleType styleType)
            : this(true, false, styleType, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleFormattingPropertiesDialogSettings"/> class.
        /// </summary>
        public StyleFormattingPropertiesDialogSettings(StyleDefinition styleDefinition)
            : this(false, false, StyleType.Unknown, styleDefinition, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleFormattingPropertiesDialogSettings"/> class.
        /// </summary>
        public StyleFormattingPropertiesDialogSettings(ListStyle listStyle)
            : this(false, true, StyleType.Unknown, null, listStyle)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleFormattingPropertiesDialogSettings" /> class.
        /// </summary>
        /// <param name="createNew">Whether we should create new list style or edit the provided one.</param>
        /// <param name="listStyle">The list style.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Obsolete("Use the constructor with StyleType instead.")]
        public StyleFormattingPropertiesDialogSettings(bool createNew, ListStyle listStyle)
            : this(createNew, true, StyleType.Unknown, null, listStyle)
        {
        }

        /// <summary>
        /// Every public constructor funnels here; IsListStyle is true only for the list style
        /// overloads, and StyleType is Unknown unless passed in.
        /// </summary>
        private StyleFormattingPropertiesDialogSettings(bool createNew, bool isListStyle, StyleType styleType, StyleDefinition styleDefinition, ListStyle listSyle)
        {
            this.CreateNew = createNew;
            this.StyleDefinition = styleDefinition;
            this.IsListStyle = isListStyle;
            this.ListStyle = listSyle;
            this.StyleType = styleType;
        }

        /// <summary>
        /// Gets whether we create new style or edit an existing one.
        /// </summary>
        public bool CreateNew { get; private set; }

        /// <summary>
        /// Gets whether this instance represents list style or not.
        /// </summary>
        public bool IsListStyle { get; private set; }

        /// <summary>
        /// Gets the style settings.
        /// </summary>
        public StyleDefinition StyleDefinition { get; private set; }

        /// <summary>
        /// Gets the list style settings.
        /// </summary>
        public ListStyle ListStyle { get; private set; }

        /// <summary>
        /// Gets the style type.
        /// </summary>
        public StyleType StyleType { get; private set; }
    }
}
