using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents the font properties dialog context.
    /// </summary>
    public class FontPropertiesDialogContext
    {
        /// <summary>
        /// Gets the default style of the document.
        /// </summary>
        public StyleDefinition DefaultStyle { get; internal set; }

        /// <summary>
        /// Gets the action that applies the specified style to the current document selection.
        /// </summary>
        public Action<StyleDefinition> ApplyStyle { get; internal set; }

        /// <summary>
        /// Gets the style of the document in the current editing position.
        /// </summary>
        public StyleDefinition CurrentEditingStyle { get; internal set; }

        /// <summary>
        /// Gets the <see cref="RadRichTextBox"/> object that is initializing the dialog.
        /// </summary>
        public RadRichTextBox Owner { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="applyStyle">The action that applies the specified style to the current document selection.</param>
        /// <param name="defaultStyle">The default style of the document.</param>
        /// <param name="owner">The <see cref="RadRichTextBox"/> object that is initializing the dialog.</param>
        public FontPropertiesDialogContext(Action<StyleDefinition> applyStyle, StyleDefinition defaultStyle, RadRichTextBox owner)
        {
            this.DefaultStyle = defaultStyle;
            this.ApplyStyle = applyStyle;
            // The editing style is read once, here, so it does not follow later caret moves. A
            // null owner throws at this line.
            this.CurrentEditingStyle = owner.CurrentEditingStyle;
            this.Owner = owner;
        }
    }
}
