using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.DocumentLists;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs.TabStops;
using Telerik.Windows.Documents.Commands.Styles.Spans;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Provides functionality to edit <see cref="RadDocument"/> via commands. 
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Changes the custom line spacing between the lines in the paragraphs containing the current selection. 
        /// </summary>
        /// <param name="lineSpacingType">The type of line spacing.</param>
        public void ChangeParagraphLineSpacingType(LineSpacingType lineSpacingType)
        {
            // Without editing permission the call does nothing and records no undo step.
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            // Everything inside this scope becomes one undo step with this display name.
            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphLineSpacingTypeCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<LineSpacingType> commandContext = new ChangeParagraphStylePropertyCommandContext<LineSpacingType>(this.Document, lineSpacingType);
                DocumentCommands.ChangeParagraphLineSpacingType.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the custom line spacing between the lines in the paragraphs containing the current selection. 
        /// </summary>
        /// <param name="lineSpacing">The value of the line spacing.</param>
        /// <param name="lineSpacingType">The type of line spacing.</param>
        public void ChangeParagraphLineSpacing(double lineSpacing, LineSpacingType lineSpacingType)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphLineSpacingCommand_Name")))
            {
                // The type is set before the value so the value is read under the new spacing
                // type.
                ChangeParagraphStylePropertyCommandContext<LineSpacingType> lineSpacingTypeContext = new ChangeParagraphStylePropertyCommandContext<LineSpacingType>(this.Document, lineSpacingType);
                DocumentCommands.ChangeParagraphLineSpacingType.Execute(lineSpacingTypeContext);

                ChangeParagraphStylePropertyCommandContext<double> lineSpacingContext = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, lineSpacing);
                DocumentCommands.ChangeParagraphLineSpacing.Execute(lineSpacingContext);
            }
        }

        /// <summary>
        /// Increases the paragraph left indent of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        public void IncreaseLeftIndent()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_IncrementParagraphLeftIndentCommand_Name")))
            {
                // The step is 24, in the same units as LeftIndent; the private overload also moves
                // list items by level.
                this.IncreaseLeftIndent(24d);
            }
        }

        /// <summary>
        /// Decreases the paragraph left indent of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        public void DecreaseLeftIndent()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_DecrementParagraphLeftIndentCommand_Name")))
            {
                // Same step as IncreaseLeftIndent but negative; indents stop at 0 and list levels
                // stop at level 0.
                this.IncreaseLeftIndent(-24d);
            }
        }

        /// <summary>
        /// Shared body of IncreaseLeftIndent and DecreaseLeftIndent. Value is the signed step in
        /// the same units as LeftIndent. This opens its own undo group inside the caller's group.
        /// </summary>
        private void IncreaseLeftIndent(double value)
        {
            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphLeftIndentCommand_Name")))
            {
                // ToList captures the selection once, so every filter below works on the same
                // paragraphs even as the commands change indents and levels.
                IEnumerable<Paragraph> selectedParagraphs = CommandHelper.GetSelectedParagraphs(this.Document).ToList();
                // Paragraphs outside lists get a direct left indent change. List paragraphs are
                // handled by the list steps below.
                IEnumerable<Paragraph> paragraphForStyleIndent = selectedParagraphs.Where(p => !p.IsInList);
                this.ExecuteChangeParagraphsLeftIndent(paragraphForStyleIndent, value);

                // A list is shifted as a whole only when the selection holds its very first item
                // (absolute index 0) at level 0. Selecting a middle item only changes that item's
                // level further down.
                IEnumerable<Paragraph> firstPositionParagraphsForListIndent = selectedParagraphs.Where(p =>
                    {
                        DocumentList list = this.Document.ListManager.GetDocumentListById(p.ListId);
                        return p.IsInList && list.GetAbsoluteListItemIndex(p) == 0 && p.ListLevel == 0;
                    });

                List<DocumentList> alreadyIndentedLists = this.ExecuteIncreaseLeftIndentOfDocumentLists(value, firstPositionParagraphsForListIndent);

                // Paragraphs in a list whose whole list was already shifted are skipped here, so a
                // list is either moved as a whole or has its items stepped by level, never both in
                // one call.
                IEnumerable<Paragraph> paragraphsForListIndent = selectedParagraphs.Where(p =>
                    p.IsInList && !alreadyIndentedLists.Contains(this.Document.ListManager.GetDocumentListById(p.ListId)));

                // Only the sign of the indent is used here: +24 raises list paragraphs one level
                // and -24 lowers them one level, not by 24 levels.
                this.ExecuteIncrementParagraphsListLevel(Math.Sign(value), paragraphsForListIndent);
            }
        }

        /// <summary>
        /// Shifts the whole list of each given paragraph by value and returns each affected list
        /// once. Two paragraphs from the same list would run the command twice for that list; the
        /// returned list still holds it only once.
        /// </summary>
        private List<DocumentList> ExecuteIncreaseLeftIndentOfDocumentLists(double value, IEnumerable<Paragraph> paragraphsForListIndent)
        {
            List<DocumentList> alreadyIndentedLists = new List<DocumentList>();
            foreach (Paragraph paragraph in paragraphsForListIndent)
            {
                IncreaseDocumentListLeftIndentCommandContext commandContext = new IncreaseDocumentListLeftIndentCommandContext(this.Document, paragraph.ListId, value);
                DocumentCommands.IncreaseDocumentListLeftIndent.Execute(commandContext);
                DocumentList list = this.Document.ListManager.GetDocumentListById(paragraph.ListId);
                if (!alreadyIndentedLists.Contains(list))
                {
                    alreadyIndentedLists.Add(list);
                }
            }

            return alreadyIndentedLists;
        }

        /// <summary>
        /// Clamps a proposed left indent to the range from 0 up to the section's content width
        /// minus the right indent and a minimum separator margin. For example, width 816 with
        /// margins 96 + 96 gives content 624; with right indent 0 and margin m the maximum is 624 -
        /// m.
        /// </summary>
        private double GetValidParagraphLeftIndent(Paragraph paragraph, double leftIndent)
        {
            // Without a section layout box there is no width to measure, so only the lower bound
            // of 0 applies.
            SectionLayoutBox secionBox = paragraph.Parent.FirstLayoutBox as SectionLayoutBox;
            if (secionBox != null)
            {
                Padding pageMargin = secionBox.GetPageMarginForLayoutMode();
                double contentWidth = secionBox.BoundingRectangle.Width - pageMargin.Horizontal;
                double maxLeftIndent = contentWidth - paragraph.RightIndent - DocumentDefaultSettings.MIN_SEPARATORS_MARGIN;

                // Returning early here skips the Math.Max below, so a negative maximum on a very
                // narrow page is returned as is.
                if (leftIndent > maxLeftIndent)
                {
                    return maxLeftIndent;
                }
            }

            return Math.Max(leftIndent, 0);
        }

        /// <summary>
        /// Increments the paragraph left indent of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        public void IncrementParagraphLeftIndent()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            // Unlike IncreaseLeftIndent, this shifts the direct indent of list paragraphs as well
            // and never changes list levels.
            this.IncreaseParagraphsLeftIndent(24d);
        }

        /// <summary>
        /// Decrements the paragraph left indent of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        public void DecrementParagraphLeftIndent()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            this.IncreaseParagraphsLeftIndent(-24d);
        }

        /// <summary>
        /// Shifts direct left indents of every selected paragraph, lists included, without changing
        /// list levels, unlike IncreaseLeftIndent.
        /// </summary>
        private void IncreaseParagraphsLeftIndent(double value)
        {
            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphLeftIndentCommand_Name")))
            {
                IEnumerable<Paragraph> paragraphs = CommandHelper.GetSelectedParagraphs(this.Document).ToList();
                this.ExecuteChangeParagraphsLeftIndent(paragraphs, value);
            }
        }

        private void ExecuteChangeParagraphsLeftIndent(IEnumerable<Paragraph> paragraphs, double value)
        {
            foreach (Paragraph paragraph in paragraphs)
            {
                // The new indent is the paragraph's own current indent plus the step, clamped per
                // paragraph, so paragraphs with different indents keep their difference until they
                // reach a bound.
                double leftIndent = this.GetValidParagraphLeftIndent(paragraph, paragraph.LeftIndent + value);
                // Each paragraph gets its own context so that its own clamped value is applied to
                // it alone.
                ChangeParagraphStylePropertyCommandContext<double> commandContext = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, leftIndent, Enumerable.Repeat(paragraph, 1));
                DocumentCommands.ChangeParagraphLeftIndent.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph left indent of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="leftIndent">The left indent.</param>
        public void ChangeParagraphLeftIndent(double leftIndent)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphLeftIndentCommand_Name")))
            {
                // The value is set as given, with no clamping, unlike the stepped indent methods.
                ChangeParagraphStylePropertyCommandContext<double> commandContext = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, leftIndent);
                DocumentCommands.ChangeParagraphLeftIndent.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph right indent of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="rightIndent">The right indent.</param>
        public void ChangeParagraphRightIndent(double rightIndent)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphRightIndentCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<double> commandContext = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, rightIndent);
                DocumentCommands.ChangeParagraphRightIndent.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph first line indent of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="firstLineIndent">The first line indent.</param>
        public void ChangeParagraphFirstLineIndent(double firstLineIndent)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphFirstLineIndentCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<double> commandContext = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, firstLineIndent);
                DocumentCommands.ChangeParagraphFirstLineIndent.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph spacing before of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="spacingBefore">The spacing before.</param>
        public void ChangeParagraphSpacingBefore(double spacingBefore)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphSpacingBeforeCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<double> commandContext = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, spacingBefore);
                DocumentCommands.ChangeParagraphSpacingBefore.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph automatic spacing before of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="value">The new automatic spacing before.</param>
        public void ChangeParagraphAutomaticSpacingBefore(bool value)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphAutomaticSpacingBeforeCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<bool> commandContext = new ChangeParagraphStylePropertyCommandContext<bool>(this.Document, value);
                DocumentCommands.ChangeParagraphAutomaticSpacingBefore.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph spacing after of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="spacingAfter">The spacing after.</param>
        public void ChangeParagraphSpacingAfter(double spacingAfter)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphSpacingAfterCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<double> commandContext = new ChangeParagraphStylePropertyCommandContext<double>(this.Document, spacingAfter);
                DocumentCommands.ChangeParagraphSpacingAfter.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph automatic spacing after of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="value">The new automatic spacing after.</param>
        public void ChangeParagraphAutomaticSpacingAfter(bool value)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphAutomaticSpacingAfterCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<bool> commandContext = new ChangeParagraphStylePropertyCommandContext<bool>(this.Document, value);
                DocumentCommands.ChangeParagraphAutomaticSpacingAfter.Execute(commandContext);
            }
        }

        /// <summary>
        /// Changes the paragraph list level of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="listLevel">The value of the new list level.</param>
        public void ChangeParagraphListLevel(int listLevel)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ListCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<int> commandContext = new ChangeParagraphStylePropertyCommandContext<int>(this.Document, listLevel);
                DocumentCommands.ChangeParagraphListLevel.Execute(commandContext);
            }
        }

        /// <summary>
        /// Increments the paragraph list level of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="value">The value of the increment. The value can be positive and negative.</param>
        public void IncrementParagraphListLevel(int value)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ListCommand_Name")))
            {
                // ToList stops the selection from being enumerated again while level changes run.
                IEnumerable<Paragraph> paragraphs = CommandHelper.GetSelectedParagraphs(this.Document).Where(p => p.IsInList).ToList();
                this.ExecuteIncrementParagraphsListLevel(value, paragraphs);
            }
        }

        private void ExecuteIncrementParagraphsListLevel(int incrementation, IEnumerable<Paragraph> paragraphs)
        {
            foreach (Paragraph paragraph in paragraphs)
            {
                int listLevel = this.GetValidParagraphListLevel(paragraph, paragraph.ListLevel + incrementation);
                // Each paragraph gets its own context so that its own clamped level is applied to
                // it alone.
                var commandContext = new ChangeParagraphStylePropertyCommandContext<int>(this.Document, listLevel, Enumerable.Repeat(paragraph, 1));
                DocumentCommands.ChangeParagraphListLevel.Execute(commandContext);
            }
        }

        /// <summary>
        /// Clamps a list level to the range from 0 to the last level defined by the paragraph's
        /// list style. A style with 9 levels allows 0 to 8, so 8 + 1 stays at 8.
        /// </summary>
        private int GetValidParagraphListLevel(Paragraph paragraph, int listLevel)
        {
            // The paragraph must be in a list; its list id has to resolve to a list here.
            DocumentList list = this.Document.ListManager.GetDocumentListById(paragraph.ListId);
            return Math.Max(0, Math.Min(listLevel, list.ActualStyle.Levels.Count - 1));
        }

        /// <summary>
        /// Change the tab stop of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// If given tabStop is present then it's added in the tab sop collection.
        /// </summary>
        /// <param name="oldTabStop">The tab stop that should be changed.</param>
        /// <param name="newTabStop">The new tab stop.</param>
        public void ReplaceTabStop(TabStop oldTabStop, TabStop newTabStop)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_TabStopsCommand_Name")))
            {
                IEnumerable<Paragraph> paragraphs = CommandHelper.GetSelectedParagraphs(this.Document).ToList();
                foreach (Paragraph paragraph in paragraphs)
                {
                    TabStopCollection actualTabStops = paragraph.GetActualTabStops();
                    // A tab stop is matched by closeness, not exact equality, against the tab
                    // stops that actually apply, including those from the paragraph style.
                    if (actualTabStops.Any(t => TabStop.AreClose(t, oldTabStop)))
                    {
                        // A tab stop that comes from the paragraph style cannot be removed from
                        // the paragraph alone; a Clear tab stop at the same position is added to
                        // hide it.
                        this.ExecuteAddClearTabStopsForParagraphStyleTabStops(paragraph, Enumerable.Repeat(oldTabStop, 1));

                        var removingTabStopCommandContext = new ChangeParagraphTabStopsCommandContext(this.Document, Enumerable.Repeat(oldTabStop, 1), Enumerable.Repeat(paragraph, 1));
                        DocumentCommands.RemoveParagraphTabStops.Execute(removingTabStopCommandContext);
                    }
                }

                // The new tab stop is added to every selected paragraph, even to those that did
                // not have the old one.
                var commandContext = new ChangeParagraphTabStopsCommandContext(this.Document, Enumerable.Repeat(newTabStop, 1), paragraphs);
                DocumentCommands.AddParagraphTabStopRange.Execute(commandContext);
            }
        }

        /// <summary>
        /// Add a tab stop to the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// If given tabStop is present then it's added in the tab sop collection.
        /// </summary>
        /// <param name="tabStop">The new tab stop.</param>
        public void AddTabStop(TabStop tabStop)
        {
            // Permission and undo grouping are handled by AddTabStopRange.
            this.AddTabStopRange(Enumerable.Repeat(tabStop, 1));
        }

        /// <summary>
        /// Adds a collection of new tab stops to the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// If a given tab stop is present then it's added in the tab stop collection.
        /// </summary>
        /// <param name="tabStops">The collection of tab stops to be added.</param>
        public void AddTabStopRange(IEnumerable<TabStop> tabStops)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_TabStopsCommand_Name")))
            {
                // No paragraph list is passed, so the command works on the current selection.
                var commandContext = new ChangeParagraphTabStopsCommandContext(this.Document, tabStops);
                DocumentCommands.AddParagraphTabStopRange.Execute(commandContext);
            }
        }

        /// <summary>
        /// Remove tab stop from the selected paragraphs. 
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="tabStop">The tab stop that should be removed.</param>
        public void RemoveTabStop(TabStop tabStop)
        {
            this.RemoveTabStopRange(Enumerable.Repeat(tabStop, 1));
        }

        /// <summary>
        /// Remove tab stops from the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="tabStops">The tab stops that should be removed.</param>
        public void RemoveTabStopRange(IEnumerable<TabStop> tabStops)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_TabStopsCommand_Name")))
            {
                IEnumerable<Paragraph> paragraphs = CommandHelper.GetSelectedParagraphs(this.Document).ToList();
                foreach (Paragraph paragraph in paragraphs)
                {
                    // Style tab stops are cleared first with Clear entries, then any direct tab
                    // stops are removed, so both sources of a matching tab stop are gone.
                    this.ExecuteAddClearTabStopsForParagraphStyleTabStops(paragraph, tabStops);
                }

                var commandContext = new ChangeParagraphTabStopsCommandContext(this.Document, tabStops, paragraphs);
                DocumentCommands.RemoveParagraphTabStops.Execute(commandContext);
            }
        }

        /// <summary>
        /// Clears all tab stops from the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        public void ClearTabStops()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_TabStopsCommand_Name")))
            {
                IEnumerable<Paragraph> paragraphs = CommandHelper.GetSelectedParagraphs(this.Document).ToList();
                // A null tab stop list means every direct tab stop of these paragraphs is cleared.
                var commandContext = new ChangeParagraphTabStopsCommandContext(this.Document, null, paragraphs);
                DocumentCommands.ClearParagraphTabStops.Execute(commandContext);

                // This runs after the direct clear so the Clear entries that hide style tab stops
                // are not themselves wiped out by it.
                foreach (Paragraph paragraph in paragraphs)
                {
                    this.ExecuteAddClearTabStopsForParagraphStyleTabStops(paragraph, null);
                }
            }
        }

        /// <summary>
        /// Adds Clear tab stops to one paragraph for the style tab stops that match the given ones
        /// by overlap. A null list means all of the style's tab stops. Nothing is added when the
        /// paragraph has no style or no match.
        /// </summary>
        private void ExecuteAddClearTabStopsForParagraphStyleTabStops(Paragraph paragraph, IEnumerable<TabStop> tabStopsToBeCleared)
        {
            if (paragraph.Style != null)
            {
                IEnumerable<TabStop> tabStopsToBeClearedByParagraphStyle;

                if (tabStopsToBeCleared == null)
                {
                    tabStopsToBeClearedByParagraphStyle = paragraph.Style.ParagraphProperties.TabStops;
                }
                else
                {
                    // Overlap rather than equality decides the match, so a stop requested at a
                    // slightly different position still clears the style's stop.
                    tabStopsToBeClearedByParagraphStyle = paragraph.Style.ParagraphProperties.TabStops.Intersect(
                         tabStopsToBeCleared, new TabStopOverlappingComparer());
                }
                
                if (tabStopsToBeClearedByParagraphStyle.Any())
                {
                    // Only the position is kept; the Clear type is what hides the inherited stop.
                    IEnumerable<TabStop> tabStopsForClearingParagraphStyleTabStops = tabStopsToBeClearedByParagraphStyle.Select(ts => new TabStop(TabStopType.Clear, ts.Position));

                    var commandContext = new ChangeParagraphTabStopsCommandContext(this.Document, tabStopsForClearingParagraphStyleTabStops, Enumerable.Repeat(paragraph, 1));
                    DocumentCommands.AddParagraphTabStopRange.Execute(commandContext);
                }
            }
        }

        /// <summary>
        /// Clears hard-coded formatting of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        public void ClearParagraphFormatting()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ClearFormattingCommand_Name")))
            {
                // The context carries no value: it only names the selection whose direct paragraph
                // properties are cleared.
                ChangeParagraphStylePropertyCommandContext<ParagraphProperties> clearFormattingCommandContext
                    = new ChangeParagraphStylePropertyCommandContext<ParagraphProperties>(this.Document);
                DocumentCommands.ClearParagraphFormatting.Execute(clearFormattingCommandContext);

                // A null style name is passed after the properties are cleared, so the paragraphs
                // lose both their direct formatting and their named style.
                ChangeParagraphStyleNameCommandContext changeStyleCommandContext = new ChangeParagraphStyleNameCommandContext(this.Document, null);
                DocumentCommands.ChangeParagraphStyleName.Execute(changeStyleCommandContext);
            }
        }

        /// <summary>
        /// Clears hard-coded formatting of the selected text. Clears all formatting from a paragraph and selected text 
        /// located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        public void ClearAllFormatting()
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ClearAllFormattingCommand_Name")))
            {
                // Direct span formatting is cleared first, then paragraph and character style
                // names are set to null.
                ChangeSpanStyleCommandBaseContext spanStyleCommandContext = new ChangeSpanStyleCommandBaseContext(this.Document);
                DocumentCommands.ClearSpanFormatting.Execute(spanStyleCommandContext);

                this.ExecuteChangeStyleNameCommand(StyleType.Paragraph, null);
                this.ExecuteChangeStyleNameCommand(StyleType.Character, null);

                // The list style is only reset when at least one selected paragraph is in a list,
                // so a selection without lists records no list change.
                IEnumerable<Paragraph> paragraphs = CommandHelper.GetSelectedParagraphs(this.Document).Where(p => p.IsInList);
                if (paragraphs.Count() > 0)
                {
                    // The cast picks the ListStyle overload for the null argument.
                    this.ChangeParagraphListStyle((ListStyle)null);
                }
            }
        }

        /// <summary>
        /// Changes line breaking rules (hyphenation rules) of the paragraphs which are located in the <see cref="RadDocumentEditor.Selection"/>.
        /// If there is no selection - then the paragraph where the caret <see cref="RadCaret"/> is located is being used.
        /// </summary>
        /// <param name="value">If disabled, line breaking rules are not obeyed when the text is inserted in the document. </param>
        public void ChangeParagraphIsLineBreakingRuleEnabled(bool value)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_ParagraphIsLineBreakingRuleEnabledCommand_Name")))
            {
                ChangeParagraphStylePropertyCommandContext<bool> commandContext = new ChangeParagraphStylePropertyCommandContext<bool>(this.Document, value);
                DocumentCommands.ChangeParagraphIsLineBreakingRuleEnabled.Execute(commandContext);
            }
        }
    }
}
