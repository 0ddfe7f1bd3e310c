using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model.Styles;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents the context, which is used by the <see cref="IParagraphPropertiesDialog.ShowDialog(ParagraphPropertiesDialogContext)"/> method.
    /// </summary>
    public class ParagraphPropertiesDialogContext
    {
        /// <summary>
        /// Gets or sets the style info.
        /// </summary>
        /// <value>
        /// The style info.
        /// </value>
        public StyleDefinition StyleInfo { get; internal set; }

        /// <summary>
        /// Gets or sets the apply prop callback.
        /// </summary>
        /// <value>
        /// The apply prop callback.
        /// </value>
        public Action<StyleDefinition> ApplyPropCallback { get; internal set; }

        /// <summary>
        /// Gets or sets the show tab stops properties dialog callback.
        /// </summary>
        /// <value>
        /// The show tab stops properties dialog callback.
        /// </value>
        public Action ShowTabStopsPropertiesDialogCallback { get; internal set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        public RadRichTextBox Owner { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParagraphPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="styleInfo">The style info.</param>
        /// <param name="applyPropCallback">The apply prop callback.</param>
        /// <param name="showTabStopsPropertiesDialogCallback">The show tab stops properties dialog callback.</param>
        public ParagraphPropertiesDialogContext(
            StyleDefinition styleInfo,
            Action<StyleDefinition> applyPropCallback,
            Action showTabStopsPropertiesDialogCallback )
            : this( styleInfo, applyPropCallback, showTabStopsPropertiesDialogCallback, null )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParagraphPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="styleInfo">The style info.</param>
        /// <param name="applyPropCallback">The apply prop callback.</param>
        /// <param name="showTabStopsPropertiesDialogCallback">The show tab stops properties dialog callback.</param>
        /// <param name="owner">The owner.</param>
        public ParagraphPropertiesDialogContext(
            StyleDefinition styleInfo,
            Action<StyleDefinition> applyPropCallback,
            Action showTabStopsPropertiesDialogCallback,
            RadRichTextBox owner )
        {
            // Nothing here is checked for null; owner is null when the three-argument constructor
            // is used.
            this.StyleInfo = styleInfo;
            this.ApplyPropCallback = applyPropCallback;
            this.ShowTabStopsPropertiesDialogCallback = showTabStopsPropertiesDialogCallback;
            this.Owner = owner;
        }
    }
}
