using System;
using System.ComponentModel;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a class that holds the information that is exchanged with a dialog to add or edit a style.
    /// </summary>
    public class StyleFormattingPropertiesDialogContext
    {
        /// <summary>
        /// Gets the title of the dialog.
        /// </summary>
        public string DialogTitle { get; internal set; }

        /// <summary>
        /// Gets the <see cref="StyleType"/> of the style.
        /// </summary>
        public StyleType StyleType { get; private set; }

        /// <summary>
        /// Gets the real <see cref="StyleDefinition"/> that is currently being edited.
        /// </summary>
        public StyleDefinition RealStyleDefinition { get; internal set; }

        /// <summary>
        /// Gets the real <see cref="ListStyle"/> that is currently being edited.
        /// </summary>
        public ListStyle RealListStyle { get; internal set; }

        /// <summary>
        /// Gets the <see cref="RadDocument"/> in which the style will be added.
        /// </summary>
        public RadDocument Document
        {
            // The document passed to an obsolete constructor wins; otherwise the owner's current
            // document is read on every call, so it follows a document swapped into the editor.
            get
            {
                if (this.document != null)
                {
                    return this.document;
                }

                return this.Owner.Document;
            }
        }

        /// <summary>
        /// Gets the <see cref="StyleCollection"/> in which the style will be added.
        /// </summary>
        public StyleCollection StyleCollection
        {
            // Same fallback as Document: the repository captured by an obsolete constructor, else
            // the owner's current repository read fresh each time.
            get
            {
                if (this.styleCollection != null)
                {
                    return this.styleCollection;
                }

                return this.Owner.Document.StyleRepository;
            }
        }

        /// <summary>
        /// Gets the <see cref="RadRichTextBox"/> to which this context belongs.
        /// </summary>
        public RadRichTextBox Owner { get; internal set; }

        /// <summary>
        /// Gets the action that is used to handle Add and Edit operations without raising the CommandServiceHandler.AddStyle and CommandServiceHandler.EditStyle event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use AddStyleDefinition, EditStyleDefinition or AddListStyle, EditListStyle instead.")]
        public Action<object> CustomStyleDefinitionAction
        {
            get
            {
                return this.customStyleDefinitionAction;
            }
        }

        /// <summary>
        /// Gets the custom edit action that is used to handle style Edit operations without raising the CommandServiceHandler.EditStyle event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use AddStyleDefinition, EditStyleDefinition or AddListStyle, EditListStyle instead.")]
        public Action<object> EditCustomStyleDefinition { get; internal set; }

        /// <summary>
        /// Gets the action to display the Insert Symbol Dialog.
        /// </summary>
        [Obsolete("Use GetShowInsertSymbolDialogAction method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Action<Action<char, FontFamily>, FontFamily, RadRichTextBox> ShowInsertSymbolDialogAction
        {
            get
            {
                return this.showInsertSymbolDialogAction;
            }
        }

        private readonly Action<Action<char, FontFamily>, FontFamily, RadRichTextBox> showInsertSymbolDialogAction;

        private readonly RadDocument document;

        private readonly StyleCollection styleCollection;

        private readonly Action<object> customStyleDefinitionAction;

        #region Context class logic

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleFormattingPropertiesDialogContext"/> class. Used for Add or Edit Style operations.
        /// </summary>
        /// <param name="dialogTitle"></param>
        /// <param name="customStyleDefinitionAction"></param>
        /// <param name="document"></param>
        /// <param name="showInsertSymbolDialogAction"></param>
        /// <param name="owner"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use one of the other constructors instead.")]
        public StyleFormattingPropertiesDialogContext(string dialogTitle, Action<object> customStyleDefinitionAction, RadDocument document, Action<Action<char, FontFamily>, FontFamily, RadRichTextBox> showInsertSymbolDialogAction, RadRichTextBox owner)
            : this(dialogTitle, owner)
        {
            // When set, this action takes over AddStyleDefinition, EditStyleDefinition,
            // AddListStyle and EditListStyle entirely, and none of their default work runs.
            this.customStyleDefinitionAction = customStyleDefinitionAction;
            // Reading StyleRepository here means a null document throws at construction, not
            // later.
            this.styleCollection = document.StyleRepository;
            this.document = document;
            this.showInsertSymbolDialogAction = showInsertSymbolDialogAction;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="StyleFormattingPropertiesDialogContext"/> class. Used for Add or Edit Style operations.
        /// </summary>
        /// <param name="dialogTitle"></param>
        /// <param name="realStyleDefinition"></param>
        /// <param name="customStyleDefinitionAction"></param>
        /// <param name="document"></param>
        /// <param name="showInsertSymbolDialogAction"></param>
        /// <param name="owner"></param>
        [Obsolete("Use one of the other constructors instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public StyleFormattingPropertiesDialogContext(string dialogTitle, StyleDefinition realStyleDefinition, Action<object> customStyleDefinitionAction, RadDocument document, Action<Action<char, FontFamily>, FontFamily, RadRichTextBox> showInsertSymbolDialogAction, RadRichTextBox owner)
            : this(dialogTitle, realStyleDefinition, owner)
        {
            this.customStyleDefinitionAction = customStyleDefinitionAction;
            this.styleCollection = document.StyleRepository;
            this.document = document;
            this.showInsertSymbolDialogAction = showInsertSymbolDialogAction;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="StyleFormattingPropertiesDialogContext"/> class. Used for Add or Edit Style operations.
        /// </summary>
        /// <param name="dialogTitle"></param>
        /// <param name="realListStyle"></param>
        /// <param name="customStyleDefinitionAction"></param>
        /// <param name="document"></param>
        /// <param name="showInsertSymbolDialogAction"></param>
        /// <param name="owner"></param>
        [Obsolete("Use one of the other constructors instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public StyleFormattingPropertiesDialogContext(string dialogTitle, ListStyle realListStyle, Action<object> customStyleDefinitionAction, RadDocument document, Action<Action<char, FontFamily>, FontFamily, RadRichTextBox> showInsertSymbolDialogAction, RadRichTextBox owner)
            : this(dialogTitle, realListStyle, owner)
        {
            this.customStyleDefinitionAction = customStyleDefinitionAction;
            this.styleCollection = document.StyleRepository;
            this.document = document;
            this.showInsertSymbolDialogAction = showInsertSymbolDialogAction;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="StyleFormattingPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="dialogTitle"></param>
        /// <param name="styleType"></param>
        /// <param name="owner"></param>
        public StyleFormattingPropertiesDialogContext(string dialogTitle, StyleType styleType, RadRichTextBox owner)
            : this(dialogTitle, owner)
        {
            this.StyleType = styleType;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="StyleFormattingPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="dialogTitle"></param>
        /// <param name="owner"></param>
        public StyleFormattingPropertiesDialogContext(string dialogTitle, RadRichTextBox owner)
        {
            this.DialogTitle = dialogTitle;
            this.Owner = owner;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="StyleFormattingPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="dialogTitle"></param>
        /// <param name="realStyleDefinition"></param>
        /// <param name="owner"></param>
        public StyleFormattingPropertiesDialogContext(string dialogTitle, StyleDefinition realStyleDefinition, RadRichTextBox owner)
            : this(dialogTitle, owner)
        {
            this.RealStyleDefinition = realStyleDefinition;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="StyleFormattingPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="dialogTitle"></param>
        /// <param name="realListStyle"></param>
        /// <param name="owner"></param>
        public StyleFormattingPropertiesDialogContext(string dialogTitle, ListStyle realListStyle, RadRichTextBox owner)
            : this(dialogTitle, owner)
        {
            this.RealListStyle = realListStyle;
        }

        /// <summary>
        /// Adds a new style to the StyleReposirory of the document to which this context belongs.
        /// </summary>
        public virtual void AddStyleDefinition(StyleDefinition style)
        {
            // A custom action replaces the whole default add, including the linked-style naming
            // and the repository insert.
            if (this.customStyleDefinitionAction != null)
            {
                this.customStyleDefinitionAction(style);

                return;
            }

            // A copy is added, so the style the dialog edited is not the instance placed in the
            // repository.
            StyleDefinition addedStyleDefinition = new StyleDefinition(style);
            if (style.LinkedStyle != null)
            {
                // This renames the caller's linked style before copying it, so "Heading" gives a
                // linked character style "HeadingChar"; the rename is visible to the caller.
                style.LinkedStyle.Name = string.Format("{0}Char", style.Name);
                // Only builds a linked copy if the copy constructor did not carry one over.
                if (addedStyleDefinition.LinkedStyle == null)
                {
                    addedStyleDefinition.LinkedStyle = new StyleDefinition(style.LinkedStyle);
                }
            }

            // A style with a null or empty name is silently not added and the editor's active
            // style is left unchanged.
            if (!string.IsNullOrEmpty(addedStyleDefinition.Name))
            {
                this.Owner.Document.StyleRepository.Add(addedStyleDefinition);
                this.Owner.ChangeStyleNameToActiveEditor(addedStyleDefinition.Name);
            }
        }

        /// <summary>
        /// Edits the provided style's local Paragraph/Span properties.
        /// </summary>
        public virtual void EditStyleDefinition(StyleDefinition style)
        {
            if (this.customStyleDefinitionAction != null)
            {
                this.customStyleDefinitionAction(style);

                return;
            }

            // Properties are copied onto the existing instance, so everything already referencing
            // RealStyleDefinition sees the change; RealStyleDefinition must be set or this throws.
            this.RealStyleDefinition.CopyPropertiesFrom(style);
            this.RealStyleDefinition.CopyConditionalTableStyles(style);
            this.RealStyleDefinition.DisplayName = style.DisplayName;
            this.RealStyleDefinition.BasedOnName = style.BasedOnName;
            this.RealStyleDefinition.NextStyleName = style.NextStyleName;

            // Assumes the real style already has a linked style whenever the edited one does.
            if (style.LinkedStyle != null)
            {
                this.RealStyleDefinition.LinkedStyle.CopyPropertiesFrom(style.LinkedStyle);
            }

            // IsPrimary is left untouched for table and numbering styles.
            if (style.Type != StyleType.Table && style.Type != StyleType.Numbering)
            {
                this.RealStyleDefinition.IsPrimary = style.IsPrimary;
            }

            // Raising the change before the layout update makes the editor redraw with the new
            // formatting.
            this.Owner.Document.RaisePresentationAndContentChange(true);
            this.Owner.UpdateEditorLayoutCommandCallback();
        }

        /// <summary>
        /// Adds a new list style to the document to which this context belongs.
        /// </summary>
        public virtual void AddListStyle(ListStyle listStyle)
        {
            if (this.customStyleDefinitionAction != null)
            {
                this.customStyleDefinitionAction(listStyle);

                return;
            }

            // A null list style is ignored, but a custom action still receives it.
            if (listStyle != null)
            {
                this.Owner.Document.AddCustomListStyle(listStyle);
            }
        }

        /// <summary>
        /// Edits the provided list style's local ParagraphProperties/SpanProperties.
        /// </summary>
        public virtual void EditListStyle(ListStyle listStyle)
        {
            if (this.customStyleDefinitionAction != null)
            {
                this.customStyleDefinitionAction(listStyle);

                return;
            }

            // Only the manager's instance is updated; if no list style has this ID, nothing is
            // copied, yet the change and layout update are still raised.
            ListStyle listSyleFromManager = this.Document.ListManager.GetListStyleById(listStyle.ID);
            if (listSyleFromManager != null)
            {
                // The name typed in the dialog becomes the display name, while its stripped form
                // becomes the key used for Name and the style links.
                string originalStyleLink = listStyle.StyleLink;
                string strippedStyleLink = TelerikUtils.StripString(originalStyleLink);
                StyleDefinition styleDefinitionFromStyleRepository = this.Document.StyleRepository.GetValueOrNull(listSyleFromManager.StyleLink, true);

                ListStyle preservedData = this.Document.ListManager.GetListSyleByNumStyleLink(listSyleFromManager.StyleLink);
                // The rename happens only when both the linked style definition and the list style
                // referring to it by NumStyleLink exist, keeping the three links consistent.
                if (styleDefinitionFromStyleRepository != null && preservedData != null)
                {
                    styleDefinitionFromStyleRepository.Name = strippedStyleLink;
                    styleDefinitionFromStyleRepository.DisplayName = originalStyleLink;
                    preservedData.NumStyleLink = strippedStyleLink;
                    listSyleFromManager.StyleLink = strippedStyleLink;
                    listSyleFromManager.NumStyleLink = listStyle.NumStyleLink;
                }

                listSyleFromManager.IsDefault = listStyle.IsDefault;

                // Iterates the manager's level count and indexes the edited style's levels with
                // it, so the edited style must have at least as many levels.
                for (int i = 0; i < listSyleFromManager.Levels.Count; i++)
                {
                    listSyleFromManager.Levels[i].HangingIndent = listStyle.Levels[i].HangingIndent;
                    listSyleFromManager.Levels[i].Indent = listStyle.Levels[i].Indent;
                    listSyleFromManager.Levels[i].LevelText = listStyle.Levels[i].LevelText;
                    listSyleFromManager.Levels[i].NumberingFormat = listStyle.Levels[i].NumberingFormat;
                    listSyleFromManager.Levels[i].StartingIndex = listStyle.Levels[i].StartingIndex;
                    listSyleFromManager.Levels[i].StyleName = listStyle.Levels[i].StyleName;
                    listSyleFromManager.Levels[i].SpanProperties.CopyPropertiesFrom(listStyle.Levels[i].SpanProperties);
                }
            }

            this.Owner.Document.RaisePresentationAndContentChange(true);
            this.Owner.UpdateEditorLayoutCommandCallback();
        }

        /// <summary>
        /// Gets the Action to Show the Insert Symbol Dialog.
        /// </summary>
        public virtual Action<Action<char, FontFamily>, FontFamily, RadRichTextBox> GetShowInsertSymbolDialogAction()
        {
            // A symbol dialog action given to an obsolete constructor overrides the editor's own
            // insert symbol window.
            if (this.showInsertSymbolDialogAction != null)
            {
                return this.showInsertSymbolDialogAction;
            }

            return this.Owner.InsertSymbolWindow.Show;
        }
        #endregion

        #region Initial Styles
        /// <summary>
        /// Returns the initial StyleDefinition for the provided Document and StyleType.
        /// </summary>
        public virtual StyleDefinition GetStyle(StyleType styleType)
        {
            // Types without a dedicated getter, such as numbering, get the bare initial style with
            // no base style.
            switch (styleType)
            {
                case StyleType.Character:
                    return this.GetCharacterStyle();
                case StyleType.Paragraph:
                    return this.GetParagraphStyle();
                case StyleType.Table:
                    return this.GetTableStyle();
                default:
                    return this.GetInitialStyle(styleType);
            }
        }

        private StyleDefinition GetInitialStyle(StyleType styleType)
        {
            // The generated name is shown as-is while its stripped form is used as the key, so
            // Name and DisplayName can differ.
            string displayName = TelerikUtils.GetNextStyleName(this.Owner.Document.StyleRepository);
            string stripedName = TelerikUtils.StripString(displayName);

            return new StyleDefinition(styleType)
            {
                Name = stripedName,
                DisplayName = displayName,
                IsCustom = true,
                IsDefault = false,
                UIPriority = 0
            };
        }

        /// <summary>
        /// Returns the initial StyleDefinition with <see cref="StyleType.Character"/> StyleType.
        /// </summary>
        public virtual StyleDefinition GetCharacterStyle()
        {
            StyleDefinition characterStyle = this.GetInitialStyle(Telerik.Windows.Documents.Model.Styles.StyleType.Character);

            return characterStyle;
        }

        /// <summary>
        /// Returns the initial StyleDefinition with <see cref="StyleType.Paragraph"/> StyleType.
        /// </summary>
        public virtual StyleDefinition GetParagraphStyle()
        {
            StyleDefinition paragraphStyle = this.GetInitialStyle(StyleType.Paragraph);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;

            return paragraphStyle;
        }

        /// <summary>
        /// Returns the initial StyleDefinition with <see cref="StyleType.Paragraph"/> StyleType and <see cref="StyleType.Character"/> LinkedStyle with initialized Name property.
        /// </summary>
        public virtual StyleDefinition GetLinkedStyle()
        {
            StyleDefinition paragraphStyle = this.GetInitialStyle(StyleType.Paragraph);
            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);
            // Follows the same "Char" suffix rule that AddStyleDefinition applies to linked
            // styles.
            characterStyle.Name = paragraphStyle.Name + "Char";
            paragraphStyle.LinkedStyle = characterStyle;

            return paragraphStyle;
        }

        /// <summary>
        /// Returns the initial StyleDefinition with <see cref="StyleType.Table"/> StyleType.
        /// </summary>
        public virtual StyleDefinition GetTableStyle()
        {
            StyleDefinition tableStyle = this.GetInitialStyle(StyleType.Table);
            // Table styles start with UI priority 100 instead of 0, with no space after paragraphs
            // and single automatic line spacing.
            tableStyle.UIPriority = 100;
            tableStyle.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            tableStyle.ParagraphProperties.SpacingAfter = 0;
            tableStyle.ParagraphProperties.LineSpacing = 1;
            tableStyle.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;

            return tableStyle;
        }

        /// <summary>
        /// Returns the initial ListStyle.
        /// </summary>
        public virtual ListStyle GetListStyle()
        {
            // The link name is the next free style name, so it does not clash with existing styles
            // in the repository.
            return new ListStyle(DefaultListStyles.NumberedParenthesis)
            {
                StyleLink = TelerikUtils.GetNextStyleName(this.Owner.Document.StyleRepository)
            };
        }
        #endregion
    }
}
