/*
 * Formatting requests from the editor are turned into document commands that change character,
 * paragraph, table, image and tag properties. Most public methods follow one path: check editing
 * permission and return silently if it is missing, open an UndoGroupScope named by a localized
 * display string, build a command context that holds the document and the new value, and execute
 * the matching DocumentCommands entry. The toggle methods read the current span style and then
 * call the matching Change method. ChangeParagraphStyle calls several paragraph Change methods
 * from one style definition. ClearFormatting finishes through the private style-name helper at the
 * top.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Styles;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs;
using Telerik.Windows.Documents.Commands.Styles.Spans;
using Telerik.Windows.Documents.Commands.Styles.TableCells;
using Telerik.Windows.Documents.Commands.Styles.Tables;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.Layout;
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a RadDocument editor.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        #region Styles

        /// <summary>
        /// Dispatches on the style type. The Character and Paragraph branches first clear existing
        /// formatting of that kind and then set the style name. The Table branch only sets the
        /// name. Any other StyleType value does nothing. The method checks no permission and opens
        /// no undo group, so the caller must supply both; ClearFormatting calls it inside its own
        /// group.
        /// </summary>
        void ExecuteChangeStyleNameCommand(StyleType type, string styleName)
        {
            if (type == StyleType.Character)
            {
                // Only the character branch has a can-execute guard. When it fails, neither the
                // clearing nor the renaming runs, and the method returns with the document
                // unchanged.
                if (!CommandHelper.CanExecuteChangeSpanStyleCommand(this.Document))
                {
                    return;
                }

                var context = new ChangeSpanStyleCommandBaseContext(this.Document);
                // Clearing runs before the name change, so direct span formatting is dropped first
                // and the spans then carry only the named style.
                DocumentCommands.ClearSpanFormatting.Execute(context);

                var parameter = new ChangeSpanStylePropertyCommandContext<string>(this.Document, styleName);

                DocumentCommands.ChangeSpanStyleName.Execute(parameter);
            }
            else if (type == StyleType.Paragraph)
            {
                // The clearing context gets null for both values, because clearing needs no new
                // paragraph properties.
                var clearFormattingContext = new ChangeParagraphStylePropertyCommandContext<ParagraphProperties>(this.Document, null, null);
                DocumentCommands.ClearParagraphFormatting.Execute(clearFormattingContext);

                var parameter = new ChangeParagraphStyleNameCommandContext(this.Document, styleName);
                DocumentCommands.ChangeParagraphStyleName.Execute(parameter);
            }
            else if (type == StyleType.Table)
            {
                // Unlike the other two branches, table formatting is not cleared before the name
                // is set.
                var context = new ChangeTableStylePropertyCommandContext<string>(this.Document, styleName);
                DocumentCommands.ChangeTableStyleName.Execute(context);
            }
        }

        /// <summary>
        /// Changes the document element tag.
        /// </summary>
        /// <param name="element">The document element.</param>
        /// <param name="tag">The tag.</param>
        public void ChangeDocumentElementTag(DocumentElement element, string tag)
        {
            // When permission is missing, this guard returns silently before any undo group is
            // created, so neither the document nor its history changes. Most methods below begin
            // with the same guard.
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            // The using block disposes the scope when the block ends, even if Execute throws.
            // Every command executed inside it is grouped under the localized name from
            // GetDisplayText.
            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeTag_Name")))
            {
                ChangeDocumentElementTagCommandContext context = new ChangeDocumentElementTagCommandContext(this.Document, element, tag);
                DocumentCommands.ChangeDocumentElementTag.Execute(context);
            }
        }

        /// <summary>
        /// Changes the font weight of the selected text.
        /// </summary>
        /// <param name="fontWeight">The new font weight.</param>
        public void ChangeFontWeight(FontWeight fontWeight)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_BoldCommand_Name")))
            {
                // The context holds only the document and the new weight, with no explicit range.
                // The command works out from the document which text it affects.
                ChangeSpanStylePropertyCommandContext<FontWeight> context = new ChangeSpanStylePropertyCommandContext<FontWeight>(this.Document, fontWeight);
                DocumentCommands.ChangeSpanFontWeight.Execute(context);
            }
        }

        /// <summary>
        /// Changes the font style of the selected text.
        /// </summary>
        /// <param name="fontStyle">The new <see cref="T:System.Windows.FontStyle" />.</param>
        public void ChangeFontStyle(FontStyle fontStyle)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ItalicCommand_Name")))
            {
                ChangeSpanStylePropertyCommandContext<FontStyle> context = new ChangeSpanStylePropertyCommandContext<FontStyle>(this.Document, fontStyle);
                DocumentCommands.ChangeSpanFontStyle.Execute(context);
            }
        }

        /// <summary>
        /// Changes the strikethrough of the selected text.
        /// </summary>
        /// <param name="isStriketrough">A value indicating whether the text will be striked through.</param>
        public void ChangeStrikethrough(bool isStriketrough)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_StrikethroughCommand_Name")))
            {
                ChangeSpanStylePropertyCommandContext<bool> context = new ChangeSpanStylePropertyCommandContext<bool>(this.Document, isStriketrough);
                DocumentCommands.ChangeSpanStrikethrough.Execute(context);
            }
        }

        /// <summary>
        /// Toggles bold on the current active selection.
        /// </summary>
        public void ToggleBold()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            // Only an exact Normal weight turns into Bold. Bold goes back to Normal, and so does
            // any other weight such as SemiBold, because it is not equal to Normal. Permission is
            // checked here and again inside ChangeFontWeight.
            bool isBold = this.Document.GetCurrentSpanStyle().FontWeight == FontWeights.Normal;
            FontWeight fontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
            this.ChangeFontWeight(fontWeight);
        }

        /// <summary>
        /// Toggles italic style on the current active selection.
        /// </summary>
        public void ToggleItalic()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            // This is the same scheme as bold. Normal becomes Italic, and anything else becomes
            // Normal. An Oblique style, for example, is reset to Normal rather than made italic.
            bool isItalic = this.Document.GetCurrentSpanStyle().FontStyle == System.Windows.FontStyles.Normal;
            FontStyle fontStyle = isItalic ? FontStyles.Italic : FontStyles.Normal;
            this.ChangeFontStyle(fontStyle);
        }

        /// <summary>
        /// Toggles strikethrough decoration on the current active selection.
        /// </summary>
        public void ToggleStrikethrough()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            // The new value is the negation of the current span style's flag. True becomes false
            // and false becomes true, and ChangeStrikethrough applies the result in its own undo
            // group.
            bool isStrikethrough = !this.Document.GetCurrentSpanStyle().Strikethrough;
            this.ChangeStrikethrough(isStrikethrough);
        }

        /// <summary>
        /// Changes the baseline alignment of the selected text.
        /// </summary>
        /// <param name="baselineAlignment">The new <see cref="T:Telerik.Windows.Documents.Model.BaselineAlignment" />.</param>
        public void ChangeBaselineAlignment(BaselineAlignment baselineAlignment)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_BaselineAlignmentCommand_Name")))
            {
                // The enum value passes through unchanged; the command decides how each alignment
                // is rendered.
                ChangeSpanStylePropertyCommandContext<BaselineAlignment> context = new ChangeSpanStylePropertyCommandContext<BaselineAlignment>(this.Document, baselineAlignment);
                DocumentCommands.ChangeSpanBaselineAlignment.Execute(context);
            }
        }

        /// <summary>
        /// Changes the font family of the selected text.
        /// </summary>
        /// <param name="fontFamily">The new font family.</param>
        public void ChangeFontFamily(FontFamily fontFamily)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_FontFamilyCommand_Name")))
            {
                // The FontFamily instance itself goes into the context. No name lookup or
                // validation happens here.
                ChangeSpanStylePropertyCommandContext<FontFamily> context = new ChangeSpanStylePropertyCommandContext<FontFamily>(this.Document, fontFamily);
                DocumentCommands.ChangeSpanFontFamily.Execute(context);
            }
        }

        /// <summary>
        /// Changes the font size of the selected text.
        /// </summary>
        /// <param name="fontSize">The font size.</param>
        public void ChangeFontSize(double fontSize)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_FontSizeCommand_Name")))
            {
                // The size is not checked here, so zero, negative or very large values reach the
                // command as given.
                ChangeSpanStylePropertyCommandContext<double> context = new ChangeSpanStylePropertyCommandContext<double>(this.Document, fontSize);
                DocumentCommands.ChangeSpanFontSize.Execute(context);
            }
        }

        /// <summary>
        /// Decrements the size of the font.
        /// </summary>
        public void DecrementFontSize()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DecrementFontSizeCommand_Name")))
            {
                // False selects decrement. IncrementFontSize uses the same command with true, so
                // the command alone decides the step size and any limit.
                IncrementalChangeSpanFontSizeCommandContext context = new IncrementalChangeSpanFontSizeCommandContext(this.Document, false);
                DocumentCommands.IncrementalChangeSpanFontSize.Execute(context);
            }
        }

        /// <summary>
        /// Increments the size of the font.
        /// </summary>
        public void IncrementFontSize()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_IncrementFontSizeCommand_Name")))
            {
                // True selects increment on the shared incremental font size command.
                IncrementalChangeSpanFontSizeCommandContext context = new IncrementalChangeSpanFontSizeCommandContext(this.Document, true);
                DocumentCommands.IncrementalChangeSpanFontSize.Execute(context);
            }
        }

        /// <summary>
        /// Changes the character style of the selected text.
        /// </summary>
        /// <param name="styleInfo">The style info.</param>
        public void ChangeSpanStyle(StyleDefinition styleInfo)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeSpanStyleCommand_Name")))
            {
                ChangeSpanStylePropertyCommandContext<StyleDefinition> context = new ChangeSpanStylePropertyCommandContext<StyleDefinition>(this.Document, styleInfo);
                // The whole StyleDefinition goes to ApplySpanStyle instead of to one of the
                // property-specific ChangeSpan commands.
                DocumentCommands.ApplySpanStyle.Execute(context);
            }
        }

        /// <summary>
        /// Changes the color of the selected text.
        /// </summary>
        /// <param name="color">The new color.</param>
        public void ChangeForeColor(Color color)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_TextForeColorCommand_Name")))
            {
                // The foreground, highlight and underline color methods share this context type
                // and differ only in the command they run and the undo name.
                ChangeSpanStylePropertyCommandContext<Color> context = new ChangeSpanStylePropertyCommandContext<Color>(this.Document, color);
                DocumentCommands.ChangeSpanForeColor.Execute(context);
            }
        }

        /// <summary>
        /// Changes the highlight color of the selected text.
        /// </summary>
        /// <param name="color">The new color.</param>
        public void ChangeHighlightColor(Color color)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_TextBackColorCommand_Name")))
            {
                ChangeSpanStylePropertyCommandContext<Color> context = new ChangeSpanStylePropertyCommandContext<Color>(this.Document, color);
                DocumentCommands.ChangeSpanHighlightColor.Execute(context);
            }
        }

        /// <summary>
        /// Changes the underline color of the selected text.
        /// </summary>
        /// <param name="color">The new color.</param>
        public void ChangeUnderlineColor(Color color)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_UnderlineColorCommand_Name")))
            {
                ChangeSpanStylePropertyCommandContext<Color> context = new ChangeSpanStylePropertyCommandContext<Color>(this.Document, color);
                DocumentCommands.ChangeSpanUnderlineColor.Execute(context);
            }
        }

        /// <summary>
        /// Changes the underline type of the selected text.
        /// </summary>
        /// <param name="value">The new type.</param>
        public void ChangeUnderlineDecoration(IUnderlineUIDecorationProvider value)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_UnderlineCommand_Name")))
            {
                // The underline type is carried as a decoration provider object, not as an enum,
                // and is passed to the command unchanged.
                ChangeSpanStylePropertyCommandContext<IUnderlineUIDecorationProvider> context = new ChangeSpanStylePropertyCommandContext<IUnderlineUIDecorationProvider>(this.Document, value);
                DocumentCommands.ChangeSpanUnderlineDecoration.Execute(context);
            }
        }

        /// <summary>
        /// Applies the default span style - clears all character formatting.
        /// </summary>
        public void ClearFormatting()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ClearFormattingCommand_Name")))
            {
                // Direct span formatting is cleared here, and then the helper sets the character
                // style name to null. When its can-execute check passes, the helper also clears
                // span formatting a second time. When the check fails, only this first clear
                // happens. Both steps are recorded in this method's undo group.
                var context = new ChangeSpanStyleCommandBaseContext(this.Document);
                DocumentCommands.ClearSpanFormatting.Execute(context);

                this.ExecuteChangeStyleNameCommand(StyleType.Character, null);
            }
        }

        /// <summary>
        /// Changes the size of the image inline.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="size">The size.</param>
        public void ChangeImageSize(ImageInline image, Size size)
        {
            // Permission is checked for this particular image instead of through the general
            // editing check used elsewhere.
            if (!this.permissionChecker.HasEditingPermissionsForImage(image))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ImageResizeCommand_Name")))
            {
                // The image is passed explicitly, so the command works on the given inline rather
                // than on the selection.
                ChangeImagePropertyCommandContext<Size> context = new ChangeImagePropertyCommandContext<Size>(this.Document, image, size);
                DocumentCommands.ChangeImageSize.Execute(context);
            }
        }

        /// <summary>
        /// Changes the rotate angle of the image inline.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="angle">The angle in degrees.</param>
        public void ChangeImageRotateAngle(ImageInline image, double angle)
        {
            if (!this.permissionChecker.HasEditingPermissionsForImage(image))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ImageRotateCommand_Name")))
            {
                // The angle is not normalized. A value of 450, for example, reaches the command as
                // 450 rather than 90.
                ChangeImagePropertyCommandContext<double> context = new ChangeImagePropertyCommandContext<double>(this.Document, image, angle);
                DocumentCommands.ChangeImageRotateAngle.Execute(context);
            }
        }

        /// <summary>
        /// Changes the paragraph style.
        /// </summary>
        /// <param name="styleInfo">The style info.</param>
        public void ChangeParagraphStyle(StyleDefinition styleInfo)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphFormattingCompositeCommand_Name")))
            {
                // GetPropertyValue returns an object, which is cast to a nullable type. A null
                // result is skipped, and a non-null value of a different type would throw
                // InvalidCastException. Each value present is applied through its own public
                // method, which checks permission again and opens its own scope inside this one.
                // Paragraph properties not read here are not applied.
                double? spacingBefore = (double?)styleInfo.GetPropertyValue(Paragraph.SpacingBeforeProperty);
                if (spacingBefore.HasValue && spacingBefore.HasValue)
                {
                    this.ChangeParagraphSpacingBefore(spacingBefore.Value);
                }

                // The automatic-spacing flag is applied right after the fixed spacing before, so
                // both reach the document in that order.
                bool? automaticSpacingBefore = (bool?)styleInfo.GetPropertyValue(Paragraph.AutomaticSpacingBeforeProperty);
                if (automaticSpacingBefore.HasValue && automaticSpacingBefore.HasValue)
                {
                    this.ChangeParagraphAutomaticSpacingBefore(automaticSpacingBefore.Value);
                }

                double? spacingAfter = (double?)styleInfo.GetPropertyValue(Paragraph.SpacingAfterProperty);
                if (spacingAfter.HasValue && spacingAfter.HasValue)
                {
                    this.ChangeParagraphSpacingAfter(spacingAfter.Value);
                }

                bool? automaticSpacingAfter = (bool?)styleInfo.GetPropertyValue(Paragraph.AutomaticSpacingAfterProperty);
                if (automaticSpacingAfter.HasValue && automaticSpacingAfter.HasValue)
                {
                    this.ChangeParagraphAutomaticSpacingAfter(automaticSpacingAfter.Value);
                }

                // The left and right indents are applied separately and in that order. Each is set
                // only if the style defines it.
                double? leftIndent = (double?)styleInfo.GetPropertyValue(Paragraph.LeftIndentProperty);
                if (leftIndent.HasValue && leftIndent.HasValue)
                {
                    this.ChangeParagraphLeftIndent(leftIndent.Value);
                }

                double? rightIndent = (double?)styleInfo.GetPropertyValue(Paragraph.RightIndentProperty);
                if (rightIndent.HasValue && rightIndent.HasValue)
                {
                    this.ChangeParagraphRightIndent(rightIndent.Value);
                }

                // FlowDirection is stored as a WPF enum, so it is cast to its nullable form in the
                // same way as the numeric values.
                FlowDirection? direction = (FlowDirection?)styleInfo.GetPropertyValue(Paragraph.FlowDirectionProperty);
                if (direction.HasValue && direction.HasValue)
                {
                    this.ChangeParagraphFlowDirection(direction.Value);
                }

                RadTextAlignment? textAlignment = (RadTextAlignment?)styleInfo.GetPropertyValue(Paragraph.TextAlignmentProperty);
                if (textAlignment.HasValue && textAlignment.HasValue)
                {
                    this.ChangeParagraphTextAlignment(textAlignment.Value);
                }

                // The spacing type is sent before the spacing amount, so within this group the
                // type change always reaches the document first.
                LineSpacingType? lineSpacingType = (LineSpacingType?)styleInfo.GetPropertyValue(Paragraph.LineSpacingTypeProperty);
                if (lineSpacingType.HasValue && lineSpacingType.HasValue)
                {
                    this.ChangeParagraphLineSpacingType(lineSpacingType.Value);
                }

                double? lineSpacing = (double?)styleInfo.GetPropertyValue(Paragraph.LineSpacingProperty);
                if (lineSpacing.HasValue && lineSpacing.HasValue)
                {
                    this.ChangeParagraphLineSpacing(lineSpacing.Value);
                }

                // The background is read as a nullable Color. A style without a background leaves
                // the current paragraph background untouched.
                Color? background = (Color?)styleInfo.GetPropertyValue(Paragraph.BackgroundProperty);
                if (background.HasValue && background.HasValue)
                {
                    this.ChangeParagraphBackground(background.Value);
                }

                // The first-line indent is applied last, after the left and right indents.
                double? firstLineIndent = (double?)styleInfo.GetPropertyValue(Paragraph.FirstLineIndentProperty);
                if (firstLineIndent.HasValue && firstLineIndent.HasValue)
                {
                    this.ChangeParagraphFirstLineIndent(firstLineIndent.Value);
                }
            }
        }

        /// <summary>
        /// Changes the paragraph list style for the specified collection of paragraphs.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="paragraphs">The paragraphs.</param>
        public void ChangeParagraphListStyle(ListStyle style, IEnumerable<Paragraph> paragraphs)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ListCommand_Name")))
            {
                // The left indent is cleared with a zero-valued context before the list style is
                // applied. Both commands are recorded in the same undo group.
                ChangeParagraphStylePropertyCommandContext<double> clearFormatting = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, 0);
                DocumentCommands.ClearParagraphLeftIndentProperty.Execute(clearFormatting);

                // The paragraph collection goes straight into the context, so the command decides
                // how the given paragraphs are targeted.
                ChangeParagraphListStyleCommandContext context = new ChangeParagraphListStyleCommandContext(this.Document, style, paragraphs);
                DocumentCommands.ChangeParagraphListStyle.Execute(context);
            }
        }

        /// <summary>
        /// Changes the paragraph list style.
        /// </summary>
        /// <param name="style">The style.</param>
        public void ChangeParagraphListStyle(ListStyle style)
        {
            // Passes null in place of the paragraph collection. The permission check and undo
            // group come from the two-argument overload.
            this.ChangeParagraphListStyle(style, null);
        }

        /// <summary>
        /// Changes the text alignment of the selected paragraph/s.
        /// </summary>
        /// <param name="alignment">The new <see cref="T:Telerik.Windows.Documents.Layout.RadTextAlignment" />.</param>
        public void ChangeParagraphTextAlignment(RadTextAlignment alignment)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_TextAlignmentCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<RadTextAlignment> context = new ChangeParagraphStylePropertyCommandContext<RadTextAlignment>(this.Document, alignment);
                // The alignment is always applied to paragraphs first, and then possibly to table
                // cells within the same undo group.
                DocumentCommands.ChangeParagraphTextAlignment.Execute(context);

                // Cell alignment runs only when the selection is not empty. With a bare caret
                // inside a cell, only the paragraph changes. With text selected across two cells,
                // both cells returned by GetSelectedTableCells also receive the alignment.
                if (!this.Document.Selection.IsEmpty)
                {
                    var cells = CommandHelper.GetSelectedTableCells(this.Document);
                    DocumentCommands.ChangeTableCellTextAlignment.Execute(new ChangeTableCellStylePropertyCommandContext<RadTextAlignment>(this.Document, alignment, cells));
                }
            }
        }

        /// <summary>
        /// Changes the background of the selected paragraph/s.
        /// </summary>
        /// <param name="color">The color.</param>
        public void ChangeParagraphBackground(Color color)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphBackgroundCommand_Name")))
            {
                // ChangeParagraphStyle also calls this method when a style definition carries a
                // background. In that case this scope opens inside that method's scope.
                ChangeParagraphStylePropertyCommandContext<Color> context = new ChangeParagraphStylePropertyCommandContext<Color>(this.Document, color);
                DocumentCommands.ChangeParagraphBackground.Execute(context);
            }
        }

        /// <summary>
        /// Changes the flow direction of the selected paragraph/s.
        /// </summary>
        /// <param name="flowDirection">The new flow direction.</param>
        public void ChangeParagraphFlowDirection(FlowDirection flowDirection)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ChangeParagraphFlowDirectionCommand_Name")))
            {
                // The flow direction is passed unchanged. Any layout effect comes from the command
                // and the layout code.
                ChangeParagraphStylePropertyCommandContext<FlowDirection> context = new ChangeParagraphStylePropertyCommandContext<FlowDirection>(this.Document, flowDirection);
                DocumentCommands.ChangeParagraphFlowDirection.Execute(context);
            }
        }

        /// <summary>
        /// Changes the line spacing of the selected paragraph/s.
        /// </summary>
        /// <param name="lineSpacing">The new line spacing.</param>
        public void ChangeParagraphLineSpacing(double lineSpacing)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphLineSpacingCommand_Name")))
            {
                // The amount is not validated here. Zero or negative values reach the command
                // unchanged.
                ChangeParagraphStylePropertyCommandContext<double> context = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, lineSpacing);
                DocumentCommands.ChangeParagraphLineSpacing.Execute(context);
            }
        }
        #endregion
    }
}
