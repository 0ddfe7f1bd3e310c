using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Analytics;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.BibliographicReferences;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.Utils;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.RichTextBoxCommands;
using BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the RadRichTextBox control.
    /// </summary>
    public partial class RadRichTextBox : System.Windows.Controls.Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Exports the document through the provider that matches the given format. Returns false
        /// and leaves content null when no provider matches or when the provider is not text based.
        /// With throwException set, both cases throw instead.
        /// </summary>
        private bool GetContent(string format, bool throwException, out string content)
        {
            content = null;

            // The format is an extension, with or without its dot ("html", ".rtf").
            string extension = string.IsNullOrEmpty(format) ? string.Empty : (format.StartsWith(".", StringComparison.Ordinal) ? format : "." + format);
            IDocumentFormatProvider formatProvider = string.IsNullOrEmpty(format) ? null : DocumentFormatProvidersManager.GetProviderByExtension(extension);
            if (formatProvider == null)
            {
                if (throwException)
                {
                    // The exception message is the extension reported by the lookup, not a
                    // description of the problem.
                    throw new InvalidOperationException(extension);
                }

                return false;
            }

            // Only providers that implement ITextBasedDocumentFormatProvider can produce a string,
            // so every other provider is rejected here.
            ITextBasedDocumentFormatProvider textBasedFormatProvider = formatProvider as ITextBasedDocumentFormatProvider;
            if (textBasedFormatProvider == null)
            {
                if (throwException)
                {
                    throw new NotSupportedException("The format is not supported.");
                }

                return false;
            }

            content = textBasedFormatProvider.Export(this.Document);
            return true;
        }

        #region Content
        #region Editor commands

        #region ReadOnlyRange

        public void InsertReadOnlyRange()
        {
            this.documentEditor.InsertReadOnlyRange();
        }

        /// <summary>
        /// Turns off RespectReadOnlyRanges only for the duration of the delete. The finally block
        /// restores the caller's previous value even when the delete throws, so the setting never
        /// stays off.
        /// </summary>
        public void DeleteReadOnlyRange()
        {
            bool previousRespectReadOnlyRanges = this.documentEditor.RespectReadOnlyRanges;

            try
            {
                this.documentEditor.RespectReadOnlyRanges = false;

                this.documentEditor.DeleteReadOnlyRange();
            }
            finally
            {
                this.documentEditor.RespectReadOnlyRanges = previousRespectReadOnlyRanges;
            }
        }

        /// <summary>
        /// Same pattern for a given range start: the flag is lowered around the call and always
        /// restored to its previous value.
        /// </summary>
        public void DeleteReadOnlyRange(ReadOnlyRangeStart readOnlyRangeStart)
        {
            bool previousRespectReadOnlyRanges = this.documentEditor.RespectReadOnlyRanges;

            try
            {
                this.documentEditor.RespectReadOnlyRanges = false;

                this.documentEditor.DeleteReadOnlyRange(readOnlyRangeStart);
            }
            finally
            {
                this.documentEditor.RespectReadOnlyRanges = previousRespectReadOnlyRanges;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Insert a field with the specified field code in the current selection or caret position.
        /// </summary>
        /// <param name="field">The field to insert.</param>
        /// <returns>True if the insert operation executes successfully; otherwise, false.</returns>
        public bool InsertField(Field field)
        {
            // The field is inserted together with the current span style.
            return this.documentEditor.InsertFieldInternal(field, this.CurrentSpanStyle);
        }

        /// <summary>
        /// Insert a field with the specified field code in the current selection or caret position.
        /// </summary>
        /// <param name="field">The field to insert.</param>
        /// <param name="displayMode">The new display mode of the field.</param>
        /// <returns>True if the insert operation executes successfully; otherwise, false.</returns>
        public bool InsertField(Field field, FieldDisplayMode displayMode)
        {
            // The mode is set on the caller's Field instance before inserting, so it stays changed
            // even when the insert returns false.
            field.DisplayMode = displayMode;
            return this.documentEditor.InsertFieldInternal(field, this.CurrentSpanStyle);
        }

        /// <summary>
        /// Updates the specified field (Updates its evaluated values).
        /// </summary>
        /// <param name="fieldStart">The field start of the field to update.</param>
        public void UpdateField(FieldRangeStart fieldStart)
        {
            this.documentEditor.UpdateField(fieldStart);
        }

        /// <summary>
        /// Updates all of the fields (Updates their evaluated values).
        /// </summary>
        public void UpdateAllFields()
        {
            // The main document is updated first. Then every child document is updated inside one
            // BeginUpdateHeaderFooters and EndUpdateHeaderFooters pair.
            this.documentEditor.UpdateAllFields();

            this.Document.BeginUpdateHeaderFooters();
            this.Document.ExecuteActionOnAllChildDocuments(childDocument => childDocument.UpdateAllFieldsPublicSubstitute());
            this.Document.EndUpdateHeaderFooters();
        }

        /// <summary>
        /// Updates all of the fields (Updates their evaluated values).
        /// </summary>
        /// <param name="displayMode">The new display mode for the fields.</param>
        public void UpdateAllFields(FieldDisplayMode displayMode)
        {
            // The stored display mode is set before any document is updated. The header/footer
            // editors are synchronized only after all child documents are done.
            this.SetFieldsDisplayModeSilently(displayMode);
            this.documentEditor.UpdateAllFields(displayMode);

            this.Document.BeginUpdateHeaderFooters();
            this.Document.ExecuteActionOnAllChildDocuments(childDocument => childDocument.UpdateAllFieldsPublicSubstitute(displayMode));
            this.document.EndUpdateHeaderFooters();

            this.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        public void ChangeBibliographicStyle(BibliographicReferenceStyleBase newBibliographicStyle)
        {
            this.documentEditor.ChangeBibliographicStyle(newBibliographicStyle);
        }

        public void ToggleFieldCodes(FieldRangeStart fieldStart)
        {
            this.documentEditor.ToggleFieldCodes(fieldStart);
        }

        /// <summary>
        /// Changes the display mode of the field.
        /// </summary>
        /// <param name="fieldStart">The field start.</param>
        /// <param name="displayMode">The new display mode.</param>
        public void ChangeFieldDisplayMode(FieldRangeStart fieldStart, FieldDisplayMode displayMode)
        {
            this.documentEditor.ChangeFieldDisplayMode(fieldStart, displayMode);
        }

        /// <summary>
        /// Changes the field display mode for all of the document fields.
        /// </summary>
        /// <param name="displayMode">The new display mode.</param>
        public void ChangeAllFieldsDisplayMode(FieldDisplayMode displayMode)
        {
            // Same order as UpdateAllFields with a display mode: stored mode, main document, child
            // documents, then header/footer editor synchronization.
            this.SetFieldsDisplayModeSilently(displayMode);
            this.documentEditor.ChangeAllFieldsDisplayMode(displayMode);

            this.Document.BeginUpdateHeaderFooters();
            this.Document.ExecuteActionOnAllChildDocuments(childDocument => childDocument.ChangeAllFieldsDisplayModePublicSubstitute(displayMode));
            this.Document.EndUpdateHeaderFooters();

            this.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        /// <summary>
        /// Writes the backing field directly, so no logic in a property setter runs here.
        /// </summary>
        private void SetFieldsDisplayModeSilently(FieldDisplayMode displayMode)
        {
            this.fieldsDisplayMode = displayMode;
        }

        /// <summary>
        /// Previews the first mail merge data record.
        /// </summary>
        /// <returns>True if the preview action is performed; otherwise false.</returns>
        public bool PreviewFirstMailMergeDataRecord()
        {
            return this.documentEditor.PreviewFirstMailMergeDataRecord();
        }

        /// <summary>
        /// Previews the last mail merge data record.
        /// </summary>
        /// <returns>True if the preview action is performed; otherwise false.</returns>
        public bool PreviewLastMailMergeDataRecord()
        {
            return this.documentEditor.PreviewLastMailMergeDataRecord();
        }

        /// <summary>
        /// Previews the previous mail merge data record.
        /// </summary>
        /// <returns>True if the preview action is performed; otherwise false.</returns>
        public bool PreviewPreviousMailMergeDataRecord()
        {
            return this.documentEditor.PreviewPreviousMailMergeDataRecord();
        }

        /// <summary>
        /// Previews the next mail merge data record.
        /// </summary>
        /// <returns>True if the preview action is performed; otherwise false.</returns>
        public bool PreviewNextMailMergeDataRecord()
        {
            return this.documentEditor.PreviewNextMailMergeDataRecord();
        }

        /// <summary>
        /// Previews the mail merge data record at the specified index.
        /// </summary>
        /// <param name="index">The index of the data record.</param>
        /// <returns>True if the preview action is performed; otherwise false.</returns>
        public bool PreviewMailMergeDataRecordAtIndex(int index)
        {
            return this.documentEditor.PreviewMailMergeDataRecordAtIndex(index);
        }

        /// <summary>
        /// Gets the current merged record document.
        /// </summary>
        public RadDocument MailMergeCurrentRecord()
        {
            return this.Document.MailMergeCurrentRecord();
        }

        /// <summary>
        /// Mails merges the content of the document.
        /// </summary>
        /// <returns>Returns copy of the RadDocument. Each item from the mail merge data source will be on a separate mail merge record.</returns>
        public RadDocument MailMerge(bool startEachRecordOnNewPage = true)
        {
            // The trace runs only after MailMerge returns. An exception from the merge skips it.
            RadDocument result = this.Document.MailMerge(startEachRecordOnNewPage);

            RichTextBoxAnalyticsHelper.TraceMailMerge(this);

            return result;
        }

        /// <summary>
        /// Toggles the merge fields highlight.
        /// </summary>
        public void ToggleMergeFieldsHighlight()
        {
            this.ShowMergeFieldsHighlight = !this.ShowMergeFieldsHighlight;
        }

        #endregion

        #region Cross References

        public void InsertCaption(CaptionDefinition definition, string caption, bool includeLabel, bool insertBelow)
        {
            this.documentEditor.InsertCaption(definition, caption, includeLabel, insertBelow);
        }

        public void UpdateAllCaptions(CaptionDefinition captionDefinition)
        {
            this.documentEditor.UpdateAllCaptions(captionDefinition);
        }

        public void InsertCrossReferenceToBookmark(string bookmarkName, ReferenceContentType contentType, bool insertAsHyperlink)
        {
            this.documentEditor.InsertCrossReferenceToBookmark(bookmarkName, contentType, insertAsHyperlink);
        }

        public void InsertCrossReferenceToHeading(Paragraph headingParagraph, ReferenceContentType contentType, bool insertAsHyperlink)
        {
            this.documentEditor.InsertCrossReferenceToHeading(headingParagraph, contentType, insertAsHyperlink);
        }

        public void InsertCrossReferenceToCaption(Paragraph captionParagraph, ReferenceContentType contentType, bool insertAsHyperlink)
        {
            this.documentEditor.InsertCrossReferenceToCaption(captionParagraph, contentType, insertAsHyperlink);
        }

        #endregion
        #endregion

        #region IDocumentEditor

        #region Header

        /// <summary>
        /// Updates the header.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="headerType">Type of the header.</param>
        /// <param name="header">The header.</param>
        public void UpdateHeader(Section section, HeaderFooterType headerType, Header header)
        {
            // The explicit IDocumentEditor implementation forwards here, so both entry points
            // share this path.
            this.documentEditor.ChangeSectionHeader(section, headerType, header);
        }

        /// <summary>
        /// Forwards to UpdateHeader so interface callers and public callers behave alike.
        /// </summary>
        void IDocumentEditor.ChangeSectionHeader(Section section, HeaderFooterType headerType, Header header)
        {
            this.UpdateHeader(section, headerType, header);
        }

        #endregion

        #region Footer

        /// <summary>
        /// Updates the footer.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="footerType">Type of the footer.</param>
        /// <param name="footer">The footer.</param>
        public void UpdateFooter(Section section, HeaderFooterType footerType, Footer footer)
        {
            this.documentEditor.ChangeSectionFooter(section, footerType, footer);
        }

        /// <summary>
        /// Forwards to UpdateFooter so interface callers and public callers behave alike.
        /// </summary>
        void IDocumentEditor.ChangeSectionFooter(Section section, HeaderFooterType footerType, Footer footer)
        {
            this.UpdateFooter(section, footerType, footer);
        }

        #endregion

        /// <summary>
        /// The force flag is set before entering header/footer edit mode, so it is already in place
        /// when the mode change is handled.
        /// </summary>
        public void FocusHeader()
        {
            ((IDocumentEditorPresenterContainer)this).HeaderFooterUIContext.ForceHeaderFocus = true;

            this.IsInHeaderFooterEditMode = true;
        }

        /// <summary>
        /// Same order as FocusHeader: the footer flag is set before the edit mode switches.
        /// </summary>
        public void FocusFooter()
        {
            ((IDocumentEditorPresenterContainer)this).HeaderFooterUIContext.ForceFooterFocus = true;

            this.IsInHeaderFooterEditMode = true;
        }

        /// <summary>
        /// Changes the header link to previous.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="headerType">Type of the header.</param>
        /// <param name="value">if set to <c>true</c> the header will be linked to the previous one otherwise the header will be disconnected from the previous one.</param>
        public void ChangeSectionHeaderLinkToPrevious(Section section, HeaderFooterType headerType, bool value)
        {
            // Due to different header/footer instances in the editors even though the selection change happened inside the document, we need reset the LastChangeSource.
            this.headerFooterUIContext.LastChangeSource = null;
            this.documentEditor.ChangeSectionHeaderLinkToPrevious(section, headerType, value);
        }

        /// <summary>
        /// Changes the footer link to previous.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="footerType">Type of the footer.</param>
        /// <param name="value">if set to <c>true</c> the footer will be linked to the previous one otherwise the footer will be disconnected from the previous one.</param>
        public void ChangeSectionFooterLinkToPrevious(Section section, HeaderFooterType footerType, bool value)
        {
            // Due to different header/footer instances in the editors even though the selection change happened inside the document, we need reset the LastChangeSource.
            this.headerFooterUIContext.LastChangeSource = null;
            this.documentEditor.ChangeSectionFooterLinkToPrevious(section, footerType, value);
        }

        public void ClearFormatting()
        {
            this.documentEditor.ClearFormatting();
        }

        /// <summary>
        /// Toggles the bold property of the selected inline object or text.
        /// </summary>
        public void ToggleBold()
        {
            // Brings the cached span style up to date for the font weight before reading it, so
            // the toggle decides from the current formatting.
            this.UpdateCurrentSpanStyleBeforeToggleCommand(Span.FontWeightProperty);

            // Only FontWeights.Normal counts as not bold. Any other weight, such as SemiBold or
            // Light, toggles to Normal.
            bool isFontWeightNormal = this.CurrentSpanStyle.FontWeight == FontWeights.Normal;
            FontWeight fontWeight = isFontWeightNormal ? FontWeights.Bold : FontWeights.Normal;

            // The editor applies the weight first. The cached style is then set to the same value
            // so the two agree.
            this.documentEditor.ChangeFontWeight(fontWeight);
            this.CurrentSpanStyle.FontWeight = fontWeight;
        }

        /// <summary>
        /// Changes the font weight to the specified value.
        /// </summary>
        /// <param name="fontWeight">The new font weight.</param>
        public void ChangeFontWeight(FontWeight fontWeight)
        {
            this.documentEditor.ChangeFontWeight(fontWeight);
            this.currentSpanStyle.FontWeight = fontWeight;
        }

        /// <summary>
        /// Toggles the italic property of the selected inline object or text.
        /// </summary>
        public void ToggleItalic()
        {
            // Refreshes the cached font style before reading it, as ToggleBold does for the
            // weight.
            this.UpdateCurrentSpanStyleBeforeToggleCommand(Span.FontStyleProperty);

            // Only FontStyles.Normal counts as upright, so Oblique toggles to Normal just as
            // Italic does.
            bool isFontStyleNormal = this.CurrentSpanStyle.FontStyle == FontStyles.Normal;
            FontStyle fontStyle = isFontStyleNormal ? FontStyles.Italic : FontStyles.Normal;

            this.documentEditor.ChangeFontStyle(fontStyle);
            this.CurrentSpanStyle.FontStyle = fontStyle;
        }

        /// <summary>
        /// Changes the font style to the specified value.
        /// </summary>
        /// <param name="fontStyle">The new font style.</param>
        public void ChangeFontStyle(FontStyle fontStyle)
        {
            this.documentEditor.ChangeFontStyle(fontStyle);
            this.currentSpanStyle.FontStyle = fontStyle;
        }

        /// <summary>
        /// Sets the font family of the selected inline object or text to the specified value.
        /// </summary>
        /// <param name="fontFamily">The font family. If the value is set to null the value of the FontFamily property will be cleared.</param>
        public void ChangeFontFamily(FontFamily fontFamily)
        {
            this.documentEditor.ChangeFontFamily(fontFamily);
            // A null family clears the property in the document, and the cached style receives
            // null as well.
            this.currentSpanStyle.FontFamily = fontFamily;
        }

        internal void ChangeStyleNameToActiveEditor(string newStyleName)
        {
            if (this.Commands.ChangeStyleNameCommand.CanExecute(newStyleName))
            {
                this.Commands.ChangeStyleNameCommand.Execute(newStyleName);
            }
        }

        /// <summary>
        /// Sets the font style name of the selected inline object or text to the specified value.
        /// </summary>
        /// <param name="styleName">The font style name. If the name is null or empty string the value of the StyleName property will be cleared.</param>
        public void ChangeStyleName(string styleName)
        {
            this.ChangeStyleName(styleName, true);
        }

        /// <summary>
        /// Sets the font style name of the selected inline object or text to the specified value.
        /// </summary>
        /// <param name="styleName">The font style name. If the name is null or empty string the value of the StyleName property will be cleared.</param>
        /// <param name="useLinkedStyle">If true the character style will be applied on the paragraphs if the style is linked with them.</param>
        public void ChangeStyleName(string styleName, bool useLinkedStyle)
        {
            // The editor call runs for every name, including null or empty names, which clear the
            // style.
            this.documentEditor.ChangeStyleName(styleName, useLinkedStyle);

            // The cached span style only takes character styles. Paragraph styles, names not found
            // in the repository, and null or empty names leave it as it was.
            if (!string.IsNullOrEmpty(styleName))
            {
                StyleDefinition styleDefinition = this.documentEditor.Document.StyleRepository.GetValueOrNull(styleName, true);
                if (styleDefinition != null && styleDefinition.Type == StyleType.Character)
                {
                    this.currentSpanStyle.StyleName = styleName;
                }
            }
        }

        /// <summary>
        /// Changes the font size of the selected inline object or text to the specified value.
        /// </summary>
        /// <param name="newFontSize">The new font size.</param>
        public void ChangeFontSize(double newFontSize)
        {
            this.documentEditor.ChangeFontSize(newFontSize);
            this.currentSpanStyle.FontSize = newFontSize;
        }

        /// <summary>
        /// Gradually increases the font size of the selected inline object or text.
        /// </summary>
        public void IncrementFontSize()
        {
            // The new size is computed from the cached value before the editor runs and is exactly
            // one INCREMENT_FONT_SIZE_STEP above it. The cached style gets this computed value,
            // not a value read back from the document.
            double newFontSize = this.CurrentSpanStyle.FontSize + DocumentDefaultSettings.INCREMENT_FONT_SIZE_STEP;
            this.documentEditor.IncrementFontSize();
            this.CurrentSpanStyle.FontSize = newFontSize;
        }

        /// <summary>
        /// Gradually decreases the font size of the selected inline object or text.
        /// </summary>
        public void DecrementFontSize()
        {
            // Mirror of IncrementFontSize: one step below the value cached before the editor call,
            // with no bound applied here.
            double newFontSize = this.CurrentSpanStyle.FontSize - DocumentDefaultSettings.INCREMENT_FONT_SIZE_STEP;
            this.documentEditor.DecrementFontSize();

            this.CurrentSpanStyle.FontSize = newFontSize;
        }

        /// <summary>
        /// Changes the fore color of the selected inline object or text.
        /// </summary>
        /// <param name="newColor">The new color.</param>
        public void ChangeTextForeColor(Color newColor)
        {
            this.documentEditor.ChangeForeColor(newColor);
            this.currentSpanStyle.ForeColor = newColor;
        }

        /// <summary>
        /// Interface callers go through ChangeTextForeColor and so also update the cached span
        /// style.
        /// </summary>
        void IDocumentEditor.ChangeForeColor(Color newColor)
        {
            this.ChangeTextForeColor(newColor);
        }

        /// <summary>
        /// Changes the underline color of the selected inline object or text.
        /// </summary>
        /// <param name="newColor">The new color.</param>
        public void ChangeUnderlineColor(Color newColor)
        {
            this.documentEditor.ChangeUnderlineColor(newColor);
            this.currentSpanStyle.UnderlineColor = newColor;
        }

        /// <summary>
        /// Changes the highlight color of the selected inline object or text.
        /// </summary>
        /// <param name="newColor">The new color.</param>
        public void ChangeTextHighlightColor(Color newColor)
        {
            this.documentEditor.ChangeHighlightColor(newColor);
            this.currentSpanStyle.HighlightColor = newColor;
        }

        /// <summary>
        /// Interface callers go through ChangeTextHighlightColor and so also update the cached span
        /// style.
        /// </summary>
        void IDocumentEditor.ChangeHighlightColor(Color newColor)
        {
            this.ChangeTextHighlightColor(newColor);
        }

        /// <summary>
        /// Changes the baseline alignment of the selected inline object or text to the specified value.
        /// </summary>
        /// <param name="newBaselineAlignment">The new baseline alignment.</param>
        public void ChangeBaselineAlignment(BaselineAlignment newBaselineAlignment)
        {
            this.documentEditor.ChangeBaselineAlignment(newBaselineAlignment);
            this.currentSpanStyle.BaselineAlignment = newBaselineAlignment;
        }

        /// <summary>
        /// Toggles the BaselineAlignment of the selected inline object or text.
        /// If the BaselineAlignment property is BaselineAlignment.Subscript, it changes to BaselineAlignment.Baseline;
        /// otherwise it changes to BaselineAlignment.Subscript.
        /// </summary>
        public void ToggleSubscript()
        {
            // Refreshes the cached baseline alignment before deciding which way to toggle.
            this.UpdateCurrentSpanStyleBeforeToggleCommand(Span.BaselineAlignmentProperty);

            BaselineAlignment baselineAlignment = BaselineAlignment.Subscript;
            // Only an existing Subscript switches back to Baseline. Superscript switches straight
            // to Subscript.
            if (this.CurrentSpanStyle.BaselineAlignment == BaselineAlignment.Subscript)
            {
                baselineAlignment = BaselineAlignment.Baseline;
            }

            // Goes through ChangeBaselineAlignment so both the editor and the cached span style
            // are updated.
            this.ChangeBaselineAlignment(baselineAlignment);
        }

        /// <summary>
        /// Toggles the BaselineAlignment of the selected inline object or text.
        /// If the BaselineAlignment property is BaselineAlignment.Superscript, it changes to BaselineAlignment.Baseline;
        /// otherwise it changes to BaselineAlignment.Superscript.
        /// </summary>
        public void ToggleSuperscript()
        {
            this.UpdateCurrentSpanStyleBeforeToggleCommand(Span.BaselineAlignmentProperty);

            BaselineAlignment baselineAlignment = BaselineAlignment.Superscript;
            // Only an existing Superscript switches back to Baseline. Subscript switches straight
            // to Superscript.
            if (this.CurrentSpanStyle.BaselineAlignment == BaselineAlignment.Superscript)
            {
                baselineAlignment = BaselineAlignment.Baseline;
            }

            this.ChangeBaselineAlignment(baselineAlignment);
        }

        /// <summary>
        /// Toggles the UnderlineDecoration of the selected inline object or text. If the UnderlineDecoration is None, then it will be changed to Solid.
        /// </summary>
        public void ToggleUnderline()
        {
            this.UpdateCurrentSpanStyleBeforeToggleCommand(Span.UnderlineDecorationProperty);

            IUnderlineUIDecorationProvider newDecoration;
            // Any decoration other than None toggles off. None toggles to UnderlineTypes.Line.
            if (this.CurrentSpanStyle.UnderlineDecoration == UnderlineTypes.None)
            {
                newDecoration = UnderlineTypes.Line;
            }
            else
            {
                newDecoration = UnderlineTypes.None;
            }
            // Goes through ChangeUnderlineDecoration so the editor and the cached span style
            // receive the same decoration.
            this.ChangeUnderlineDecoration(newDecoration);
        }

        /// <summary>
        /// Changes the underline decoration of the selected inline object or text to the specified value.
        /// </summary>
        /// <param name="decoration">The new underline decoration.</param>
        public void ChangeUnderlineDecoration(IUnderlineUIDecorationProvider decoration)
        {
            this.documentEditor.ChangeUnderlineDecoration(decoration);
            this.CurrentSpanStyle.UnderlineDecoration = decoration;
        }

        /// <summary>
        /// Toggles the strikethrough property of the selected inline object or text.
        /// If the property is set to true it will be set to false and vice versa.
        /// </summary>
        public void ToggleStrikethrough()
        {
            this.UpdateCurrentSpanStyleBeforeToggleCommand(Span.StrikethroughProperty);

            // Computed once and used for both the editor and the cached style, so the two cannot
            // disagree.
            bool isStrikethrough = !this.CurrentSpanStyle.Strikethrough;

            this.documentEditor.ChangeStrikethrough(isStrikethrough);

            this.CurrentSpanStyle.Strikethrough = isStrikethrough;
        }

        /// <summary>
        /// Changes the strikethrough property of the selected inline object or text to the specified value.
        /// </summary>
        /// <param name="isStrikethrough">The value that will be used for the strikethrough property.</param>
        public void ChangeStrikethrough(bool isStrikethrough)
        {
            this.documentEditor.ChangeStrikethrough(isStrikethrough);
            this.currentSpanStyle.Strikethrough = isStrikethrough;
        }

        /// <summary>
        /// Changes the character style of the selected inline object or text.
        /// </summary>
        /// <param name="styleInfo">The new font style.</param>
        public void ChangeSpanStyle(StyleDefinition styleInfo)
        {
            this.documentEditor.ChangeSpanStyle(styleInfo);
        }

        /// <summary>
        /// Changes the size of the specified image.
        /// </summary>
        /// <param name="image">The image to change the size.</param>
        /// <param name="size">The new size.</param>
        public void ChangeImageSize(ImageInline image, Size size)
        {
            this.documentEditor.ChangeImageSize(image, size);
        }

        /// <summary>
        /// Changes the rotate angle of the specified image.
        /// </summary>
        /// <param name="image">The image to change the rotate angle.</param>
        /// <param name="angle">The new rotate angle.</param>
        public void ChangeImageRotateAngle(ImageInline image, double angle)
        {
            this.documentEditor.ChangeImageRotateAngle(image, angle);
        }

        /// <summary>
        /// Clears all formatting of selected inline objects or text.
        /// </summary>
        public void ClearAllFormatting()
        {
            this.documentEditor.ClearAllFormatting();
        }

        /// <summary>
        /// Changes the text alignment of the document paragraphs.
        /// </summary>
        /// <param name="alignment">The new text alignment.</param>
        public void ChangeTextAlignment(RadTextAlignment alignment)
        {
            DocumentPosition previousDocumentPosition = new DocumentPosition(this.Document.CaretPosition);
            previousDocumentPosition.MoveToPrevious();

            // The cast assumes the caret's paragraph box is associated with a Paragraph. Any other
            // element makes it throw InvalidCastException.
            Paragraph currentParagraphModel = (Paragraph)this.Document.CaretPosition.GetCurrentParagraphBox().AssociatedDocumentElement;

            // Picking the alignment the caret paragraph already has acts as a toggle: Left becomes
            // Justify, and any other alignment becomes Left. Example: choosing Center on a
            // centered paragraph yields Left. Only the caret paragraph is checked, even when the
            // selection spans several paragraphs.
            if (currentParagraphModel.TextAlignment == alignment)
            {
                if (alignment == RadTextAlignment.Left)
                {
                    alignment = RadTextAlignment.Justify;
                }
                else
                {
                    alignment = RadTextAlignment.Left;
                }
            }

            this.documentEditor.ChangeParagraphTextAlignment(alignment);
            // Raised after the editor call, so listeners read the alignment that was actually
            // applied.
            this.OnCurrentParagraphStyleChanged();
        }

        /// <summary>
        /// Interface callers go through ChangeTextAlignment, so they get the same toggle behaviour
        /// and change notification.
        /// </summary>
        void IDocumentEditor.ChangeParagraphTextAlignment(RadTextAlignment alignment)
        {
            this.ChangeTextAlignment(alignment);
        }

        /// <summary>
        /// Changes the flow direction of the Paragraph.
        /// </summary>
        /// <param name="flowDirection">The new flow direction.</param>
        public void ChangeParagraphFlowDirection(FlowDirection flowDirection)
        {
            this.documentEditor.ChangeParagraphFlowDirection(flowDirection);
            this.OnCurrentParagraphStyleChanged();
        }

        /// <summary>
        /// Changes the paragraph background.
        /// </summary>
        /// <param name="color">The new background.</param>
        public void ChangeParagraphBackground(Color color)
        {
            this.documentEditor.ChangeParagraphBackground(color);
        }

        /// <summary>
        /// Changes the current paragraph list level.
        /// </summary>
        /// <param name="listLevel">The new list level value.</param>
        public void ChangeParagraphListLevel(int listLevel)
        {
            this.documentEditor.ChangeParagraphListLevel(listLevel);
        }

        /// <summary>
        /// Increments the ListLevel of the selected paragraphs by one. The maximum allowed value is 8.
        /// </summary>
        public void IncrementParagraphListLevel()
        {
            this.documentEditor.IncrementParagraphListLevel(1);
        }

        /// <summary>
        /// Decrements the ListLevel of the selected paragraphs by one. The minimum allowed value is 1.
        /// </summary>
        public void DecrementParagraphListLevel()
        {
            // Decrementing reuses the increment call with a step of -1.
            this.documentEditor.IncrementParagraphListLevel(-1);
        }

        /// <summary>
        /// Increases by one the left indent of the selected paragraphs.
        /// </summary>
        public void IncrementParagraphLeftIndent()
        {
            this.documentEditor.IncreaseLeftIndent();
        }

        /// <summary>
        /// Decreases by one the left indent of the selected paragraphs.
        /// </summary>
        public void DecrementParagraphLeftIndent()
        {
            this.documentEditor.DecreaseLeftIndent();
        }

        /// <summary>
        /// Changes the left indent of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="leftIndent">The new left indent.</param>
        public void ChangeParagraphLeftIndent(double leftIndent)
        {
            this.documentEditor.ChangeParagraphLeftIndent(leftIndent);
        }

        /// <summary>
        /// Changes the right indent of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="rightIndent">The new right indent.</param>
        public void ChangeParagraphRightIndent(double rightIndent)
        {
            this.documentEditor.ChangeParagraphRightIndent(rightIndent);
        }

        /// <summary>
        /// Changes the first line indent of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="firstLineIndent">The new FirstLine indent.</param>
        public void ChangeParagraphFirstLineIndent(double firstLineIndent)
        {
            this.documentEditor.ChangeParagraphFirstLineIndent(firstLineIndent);
        }

        /// <summary>
        /// Changes the spacing before of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="spacingBefore">The new spacing before.</param>
        public void ChangeParagraphSpacingBefore(double spacingBefore)
        {
            this.documentEditor.ChangeParagraphSpacingBefore(spacingBefore);
        }

        /// <summary>
        /// Changes the automatic spacing before of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="value">if set to <c>true</c> the paragraphs will have automatic spacing before, otherwise the paraghraphs won't have automatic spacing after.</param>
        public void ChangeParagraphAutomaticSpacingBefore(bool value)
        {
            this.documentEditor.ChangeParagraphAutomaticSpacingBefore(value);
        }

        /// <summary>
        /// Changes the spacing after of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="spacingAfter">The new spacing after.</param>
        public void ChangeParagraphSpacingAfter(double spacingAfter)
        {
            this.documentEditor.ChangeParagraphSpacingAfter(spacingAfter);
        }

        /// <summary>
        /// Changes the automatic spacing after of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="value">if set to <c>true</c> the paragraphs will have automatic spacing after, otherwise the paraghraphs won't have automatic spacing after.</param>
        public void ChangeParagraphAutomaticSpacingAfter(bool value)
        {
            this.documentEditor.ChangeParagraphAutomaticSpacingAfter(value);
        }

        /// <summary>
        /// Changes the line spacing of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="lineSpacing">The new line spacing.</param>
        /// <param name="lineSpacingType">The line spacing type.</param>
        public void ChangeParagraphLineSpacing(double lineSpacing, LineSpacingType lineSpacingType)
        {
            this.documentEditor.ChangeParagraphLineSpacing(lineSpacing, lineSpacingType);
        }

        /// <summary>
        /// Changes the line spacing of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="lineSpacing">The new line spacing.</param>
        public void ChangeParagraphLineSpacing(double lineSpacing)
        {
            this.documentEditor.ChangeParagraphLineSpacing(lineSpacing);
        }

        /// <summary>
        /// Changes the line spacing type of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="lineSpacingType">The new line spacing type.</param>
        public void ChangeParagraphLineSpacingType(LineSpacingType lineSpacingType)
        {
            this.documentEditor.ChangeParagraphLineSpacingType(lineSpacingType);
        }

        /// <summary>
        /// Changes the paragraph font.
        /// </summary>
        /// <param name="styleInfo">The new paragraph's font.</param>
        public void ChangeParagraphStyle(StyleDefinition styleInfo)
        {
            this.documentEditor.ChangeParagraphStyle(styleInfo);
        }

        /// <summary>
        /// Changes the list style of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="style">The new text and image style. If the value is null the list is removed.</param>
        public void ChangeListStyle(ListStyle style)
        {
            // The filter below is applied only for a non-empty selection. With just a caret, every
            // paragraph from GetSelectedParagraphs is kept. The Where is lazy and runs when the
            // editor enumerates it.
            IEnumerable<Paragraph> selectedParagraphs = CommandHelper.GetSelectedParagraphs(this.Document);
            if (!this.Document.Selection.IsEmpty)
            {
                // The empty paragraphs which are not member of a list. The paragraph selection may start from a non-empty paragraph (used by mouse selection)
                // or it may start from a empty paragraph (used by keyboard selection). For this reason there may be an empty paragraph which is not a member of a list at the end/start. These
                // paragraphs do not have content so we should not show them in the current selection.
                selectedParagraphs = selectedParagraphs.Where<Paragraph>(p => !p.IsEmpty || p.IsInList);
            }

            this.documentEditor.ChangeParagraphListStyle(style, selectedParagraphs);
        }

        /// <summary>
        /// The check receives the localized command name. When it returns false, numbering is left
        /// unchanged and false is returned.
        /// </summary>
        public bool RestartListNumbering()
        {
            if (!this.ShouldExecuteUntrackableCommand(LocalizationManager.GetString("Documents_Commands_RestartNumberingCommand_Name")))
            {
                return false;
            }

            return this.documentEditor.RestartListNumbering();
        }

        /// <summary>
        /// Same gate as RestartListNumbering, under the continue-numbering command name.
        /// </summary>
        public bool ContinueListNumbering()
        {
            if (!this.ShouldExecuteUntrackableCommand(LocalizationManager.GetString("Documents_Commands_ContinueNumberingCommand_Name")))
            {
                return false;
            }

            return this.documentEditor.ContinueListNumbering();
        }

        /// <summary>
        /// Same gate, under the set-numbering-value command name, before any numbers are skipped.
        /// </summary>
        bool IDocumentEditor.SetListNumbering(int numbersToSkip)
        {
            if (!this.ShouldExecuteUntrackableCommand(LocalizationManager.GetString("Documents_Commands_SetNumberingValueCommand_Name")))
            {
                return false;
            }

            return this.documentEditor.SetListNumbering(numbersToSkip);
        }

        /// <summary>
        /// Changes the list style of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="style">The new text and image style. If the value is null the list is removed.</param>
        void IDocumentEditor.ChangeParagraphListStyle(ListStyle style)
        {
            // Interface callers get the same empty-paragraph filtering as ChangeListStyle.
            this.ChangeListStyle(style);
        }

        /// <summary>
        /// Changes the IsLineBreakingRuleEnabled of the selected paragraphs to the specified value.
        /// </summary>
        /// <param name="value">The new IsLineBreakingRuleEnabled value.</param>
        public void ChangeParagraphIsLineBreakingRuleEnabled(bool value)
        {
            this.documentEditor.ChangeParagraphIsLineBreakingRuleEnabled(value);
        }

        /// <summary>
        /// Changes the default tab width to the specified value.
        /// </summary>
        /// <param name="tabWidth">The new tab width.</param>
        public void ChangeDocumentDefaultTabWidth(double tabWidth)
        {
            this.documentEditor.ChangeDocumentDefaultTabWidth(tabWidth);
        }

        /// <summary>
        /// Add tab stop to the current paragraph's or cell's tab stops collection.
        /// </summary>
        /// <param name="tabStop">The tab stop to add.</param>
        public void AddTabStop(TabStop tabStop)
        {
            // A null tab stop is rejected before it reaches the editor.
            Guard.ThrowExceptionIfNull(tabStop, "tabStop");

            this.documentEditor.AddTabStop(tabStop);
        }

        /// <summary>
        /// Remove tab stop from the current paragraph's or cell's tab stops collection.
        /// </summary>
        /// <param name="tabStop">The tab stop to remove.</param>
        public void RemoveTabStop(TabStop tabStop)
        {
            Guard.ThrowExceptionIfNull(tabStop, "tabStop");

            this.documentEditor.RemoveTabStop(tabStop);
        }

        /// <summary>
        /// Replaces tab stop in the current paragraph's or cell's tab stops collection.
        /// </summary>
        /// <param name="oldTabStop">The tab stop to be replaced.</param>
        /// <param name="newTabStop">The tab stop to replace.</param>
        public void ReplaceTabStop(TabStop oldTabStop, TabStop newTabStop)
        {
            // Both arguments are checked, so a null on either side fails before the editor is
            // called.
            Guard.ThrowExceptionIfNull(oldTabStop, "oldTabStop");
            Guard.ThrowExceptionIfNull(newTabStop, "newTabStop");

            this.documentEditor.ReplaceTabStop(oldTabStop, newTabStop);
        }

        /// <summary>
        /// Adds multiple tabstops to the current paragraph's or cell's tab stops collection.
        /// </summary>
        /// <param name="tabStops">The tab stops to be added.</param>
        public void AddTabStopRange(IEnumerable<TabStop> tabStops)
        {
            Guard.ThrowExceptionIfNull(tabStops, "tabStops");

            this.documentEditor.AddTabStopRange(tabStops);
        }

        /// <summary>
        /// Removes multiple tabstops from the current paragraph's or cell's tab stops collection.
        /// </summary>
        /// <param name="tabStops">The tab stops to be removed.</param>
        public void RemoveTabStopRange(IEnumerable<TabStop> tabStops)
        {
            Guard.ThrowExceptionIfNull(tabStops, "tabStops");

            this.documentEditor.RemoveTabStopRange(tabStops);
        }

        /// <summary>
        /// Clears tab stops from the current paragraph's or cell's tab stops collection.
        /// </summary>
        public void ClearTabStops()
        {
            this.documentEditor.ClearTabStops();
        }

        /// <summary>
        /// Applies a whole tab setting change as one undo step. Everything inside the
        /// UndoGroupScope is grouped under the paragraph style command's name and undone together.
        /// </summary>
        private void ReplaceTabStopsAndDefaultTabWidth(IEnumerable<TabStop> tabStopsToAdd, IEnumerable<TabStop> tabStopsToRemove, bool removeAll, double tabWidth)
        {
            using (new UndoGroupScope(this.documentEditor.Document, LocalizationManager.GetString("Documents_Commands_ParagraphChangeStyleCommand_Name")))
            {
                // removeAll takes precedence. When it is set, tabStopsToRemove is never read and
                // may be null. Otherwise both sequences must be non-null, because Any throws on a
                // null source.
                if (removeAll)
                {
                    this.documentEditor.ClearTabStops();
                }
                else if (tabStopsToRemove.Any())
                {
                    this.documentEditor.RemoveTabStopRange(tabStopsToRemove);
                }

                // Removal runs before adding, so a stop that appears in both lists is added again
                // after it is removed.
                if (tabStopsToAdd.Any())
                {
                    this.documentEditor.AddTabStopRange(tabStopsToAdd);
                }

                // This is an exact double comparison. The width is changed only when it differs,
                // so an unchanged width adds no operation to the group.
                if (this.Document.DefaultTabWidth != tabWidth)
                {
                    this.documentEditor.ChangeDocumentDefaultTabWidth(tabWidth);
                }
            }
        }

        /// <summary>
        /// Builds the set of tab stops shared by every selected paragraph. The first paragraph
        /// seeds the set, and each later paragraph narrows it with Intersect, which relies on
        /// TabStop equality and also drops duplicates. Example: stops at 1 and 2 in one paragraph
        /// and at 2 and 3 in the next leave only the stop at 2. With no selected paragraphs the
        /// seed stays null and an empty collection is returned.
        /// </summary>
        private TabStopCollection GetCommonTabStopsOfSelectedParagraphs()
        {
            IEnumerable<Paragraph> selectedParagraphs = CommandHelper.GetSelectedParagraphs(this.Document);
            IEnumerable<TabStop> intersectionResult = null;
            foreach (var p in selectedParagraphs)
            {
                if (intersectionResult == null)
                {
                    intersectionResult = p.GetActualTabStops();
                }
                else
                {
                    // The chained Intersect calls are lazy. They run only when AddRangeCopy
                    // enumerates the result, so no comparison happens inside this loop.
                    intersectionResult = intersectionResult.Intersect(p.GetActualTabStops());
                }
            }

            TabStopCollection result = new TabStopCollection();
            if (intersectionResult != null)
            {
                result.AddRangeCopy(intersectionResult);
            }

            return result;
        }

        #region Section

        /// <summary>
        /// Changes the size of the section.
        /// </summary>
        /// <param name="size">The size of the new section page.</param>
        public void ChangeSectionPageSize(Size size)
        {
            // Page setup changes apply to every section returned by GetCurrentSections, not only
            // the caret's section.
            this.documentEditor.ChangeSectionPageSize(size, this.GetCurrentSections());
        }

        /// <summary>
        /// Changes the page margin.
        /// </summary>
        /// <param name="sectionMargin">The new section page margin.</param>
        public void ChangeSectionPageMargin(Padding sectionMargin)
        {
            this.documentEditor.ChangeSectionPageMargin(sectionMargin, this.GetCurrentSections());
        }

        /// <summary>
        /// Changes the page margin with smaller value than the one that is set.
        /// </summary>
        /// <param name="sectionMargin">The new section page margin. The value should be smaller than the one that is already set.</param>
        public void ChangeSectionActualPageMargin(Padding sectionMargin)
        {
            this.documentEditor.ChangeSectionActualPageMargin(sectionMargin, this.GetCurrentSections());
        }

        /// <summary>
        /// Changes the page orientation.
        /// </summary>
        /// <param name="sectionPageOrientation">The new section page orientation.</param>
        public void ChangeSectionPageOrientation(PageOrientation sectionPageOrientation)
        {
            this.documentEditor.ChangeSectionPageOrientation(sectionPageOrientation, this.GetCurrentSections());
        }

        /// <summary>
        /// Changes top margin of the header.
        /// </summary>
        /// <param name="sectionHeaderTopMargin">The new section header top margin.</param>
        public void ChangeSectionHeaderTopMargin(int sectionHeaderTopMargin)
        {
            this.documentEditor.ChangeSectionHeaderTopMargin(sectionHeaderTopMargin, this.GetCurrentSections());
        }

        /// <summary>
        /// Changes bottom margin of the footer.
        /// </summary>
        /// <param name="sectionFooterBottomMargin">The new section footer bottom margin.</param>
        public void ChangeSectionFooterBottomMargin(int sectionFooterBottomMargin)
        {
            this.documentEditor.ChangeSectionFooterBottomMargin(sectionFooterBottomMargin, this.GetCurrentSections());
        }

        /// <summary>
        /// Changes the first page of the section.
        /// </summary>
        /// <param name="firstPageNumber">The new first page number. If the value is null the first page number of the document should be used.</param>
        public void ChangeSectionFirstPageNumber(int? firstPageNumber)
        {
            // Unlike the other section setters, no section list is passed here. A null number
            // means the document's first page number is used.
            this.documentEditor.ChangeSectionFirstPageNumber(firstPageNumber);
        }

        /// <summary>
        /// Toggles the section header/footer.
        /// </summary>
        public void ToggleDifferentFirstPageHeaderFooter()
        {
            // The new value is the inverse of the current section's setting and is then applied to
            // all current sections. Example: if the first of two selected sections has a different
            // first page and the second does not, both end up without one. With no current section
            // the value counts as false, so the toggle turns the setting on.
            bool isDifferentFirstPageHeaderFooter = false;

            Section currentSection = this.GetCurrentSection();
            if (currentSection != null)
            {
                isDifferentFirstPageHeaderFooter = currentSection.HasDifferentFirstPageHeaderFooter;
            }

            this.ChangeDifferentFirstPageHeaderFooter(!isDifferentFirstPageHeaderFooter);
        }

        /// <summary>
        /// Changes first section page header footer.
        /// </summary>
        /// <param name="value">if set to <c>true</c> the header and footer of the first page will be changed independently from the rest of the document sections, otherwise the first page header footer will be the same as all of the document pages.</param>
        public void ChangeDifferentFirstPageHeaderFooter(bool value)
        {
            this.documentEditor.ChangeDifferentFirstPageHeaderFooter(value, this.GetCurrentSections());
        }

        /// <summary>
        /// Toggles odd and even header footer.
        /// </summary>
        public void ToggleDifferentOddAndEvenPagesHeaderFooter()
        {
            // A document-wide setting, toggled from the document's value rather than from any
            // section.
            this.ChangeDifferentOddAndEvenPagesHeaderFooter(!this.Document.HasDifferentEvenAndOddHeadersFooters);
        }

        /// <summary>
        /// Changes odd and even header footer.
        /// </summary>
        /// <param name="value">if set to <c>true</c> the document will have different odd and even header footer, otherwise the each odd and even page will have same header footer.</param>
        public void ChangeDifferentOddAndEvenPagesHeaderFooter(bool value)
        {
            this.documentEditor.ChangeDifferentOddAndEvenPagesHeaderFooter(value);
        }
        #endregion
        #endregion
        #endregion
    }
}
