/*
 * Inserts a line, page or column break chosen by the command parameter. The parameter may be a
 * BreakType value, its name as a string, or a FrameworkElement whose Tag holds that name. Any
 * other parameter does nothing. The edit is wrapped in one undo group, so it is undone in a single
 * step.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that inserts a line break or a page break.
    /// </summary>
    public class InsertBreakCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the InsertBreakCommand class.
        /// </summary>
        public InsertBreakCommand(RadRichTextBox editor)
            : base(editor)
        {
        }

        /// <inheritdoc />
        protected override CommandTargets SupportedTargets
        {
            get
            {
                // Only the document body is listed, so the base CanExecute refuses this command in
                // header/footer mode or while a comment or note is selected.
                return CommandTargets.DocumentBody;
            }
        }

        /// <inheritdoc />
        protected override void ExecuteOverride(object parameter)
        {
            BreakType breakType;
            if (TryGetBreakType(parameter, out breakType))
            {
                // The group opens only after the parameter is recognised, so a rejected parameter
                // leaves no empty undo group behind.
                this.AssociatedRichTextBox.BeginUndoGroup();
                // Line and column breaks keep the generic insertion name for the undo entry. Only
                // page breaks get their own name.
                string key = "Documents_Commands_InsertionCommand_Name";
                switch (breakType)
                {
                    case BreakType.LineBreak:
                        this.AssociatedRichTextBox.InsertLineBreak();
                        break;
                    case BreakType.PageBreak:
                        key = "Documents_Commands_InsertPageBreak_Name";
                        this.AssociatedRichTextBox.InsertPageBreak();
                        // The text inserted after the page break lands in the same undo group, so
                        // undoing it also removes the page break.
                        this.AssociatedRichTextBox.Insert("\r\n");
                        break;
                    case BreakType.ColumnBreak:
                        this.AssociatedRichTextBox.InsertColumnBreak();
                        break;
                    default:
                        break;
                }

                this.AssociatedRichTextBox.EndUndoGroup(LocalizationManager.GetString(key));
            }
        }

        private static bool TryGetBreakType(object commandParameter, out BreakType breakType)
        {
            // PageBreak only fills the out value. Callers must check the return value, not this
            // default.
            breakType = BreakType.PageBreak;

            // IsDefined rejects cast integers that have no named member, such as (BreakType)99.
            if (commandParameter is BreakType && Enum.IsDefined(typeof(BreakType), commandParameter))
            {
                breakType = (BreakType)commandParameter;
                return true;
            }

            if (commandParameter is string)
            {
                // The string must name a BreakType member, for example "ColumnBreak".
                return TelerikUtils.EnumTryParse<BreakType>((string)commandParameter, out breakType);
            }

            if (commandParameter is FrameworkElement)
            {
                FrameworkElement element = (FrameworkElement)commandParameter;

                if (element.Tag != null)
                {
                    // Because Tag goes through ToString, a BreakType value stored in Tag also
                    // works through its name.
                    string tag = element.Tag.ToString();
                    return TelerikUtils.EnumTryParse<BreakType>(tag, out breakType);
                }
            }

            // Null, other types and an element with a null Tag all end here and report failure.
            return false;
        }
    }
}
