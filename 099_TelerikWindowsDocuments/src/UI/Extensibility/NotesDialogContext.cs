using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Styles.Documents;
using Telerik.Windows.Documents.Commands.Styles.Sections;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Styles;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a context, which is used by the <see cref="INotesDialog.ShowDialog" /> method.
    /// </summary>
    public class NotesDialogContext
    {
        #region Fields

        private readonly RadDocumentEditor documentEditor;
        /// <summary>
        /// The queued actions run, in the order they were added, only when ExecuteCommands is
        /// called.
        /// </summary>
        private readonly List<Action> pendingActions = new List<Action>();
        /// <summary>
        /// Set after the first ExecuteCommands; a second call throws, so queued actions never run
        /// twice.
        /// </summary>
        private bool hasExecutedActions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="RadDocumentEditor">document editor</see> instance.
        /// New methods for inserting, editing footnotes and endnotes are provided with this editor.
        /// </summary>
        public RadDocumentEditor DocumentEditor
        {
            get
            {
                return this.documentEditor;
            }
        }

        /// <summary>
        /// Gets the rich text editor.
        /// </summary>
        /// <value>
        /// The rich text editor.
        /// </value>
        public RadRichTextBox RichTextBox { get; private set; }


        /// <summary>
        /// Gets the current document.
        /// </summary>
        /// <value>
        /// The current document.
        /// </value>
        public RadDocument Document { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NotesDialogContext" /> class.
        /// </summary>
        /// <param name="editor">The rich text editor.</param>
        public NotesDialogContext( RadRichTextBox editor )
        {
            this.RichTextBox = editor;
            this.Document = editor.Document;
            this.documentEditor = new RadDocumentEditor( this.Document );
        }

        #endregion

        #region Methods

        /// <summary>
        /// Marks the last inserted note as selected.
        /// </summary>
        public void SelectInsertedNote()
        {
            this.RichTextBox.SelectInsertedNote();
        }

        /// <summary>
        /// Adds the footnote creation command, which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="footnote">The footnote.</param>
        /// <param name="fontFamily">The font family.</param>
        [Obsolete("Use DocumentEditor methods instead.")]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void AddInsertFootnoteCommand(Note footnote, FontFamily fontFamily = null)
        {
            // The note is captured now and inserted only when ExecuteCommands runs; fontFamily is
            // ignored.
            this.pendingActions.Add(() =>
            {
                this.documentEditor.InsertFootnote(footnote);
            });
        }

        /// <summary>
        /// Adds the endnote creation command, which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="endnote">The endnote.</param>
        /// <param name="fontFamily">The font family.</param>
        [Browsable( false )]
        [Obsolete("Use DocumentEditor methods instead.")]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void AddInsertEndnoteCommand(Note endnote, FontFamily fontFamily = null)
        {
            // The endnote is inserted only when ExecuteCommands runs; fontFamily is ignored.
            this.pendingActions.Add(() =>
            {
                this.documentEditor.InsertEndnote(endnote);
            });
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.FootnotesPosition">footnotes position</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="footnotesPosition">The footnotes position enumeration.</param>
        [Browsable( false )]
        [Obsolete("Use DocumentEditor methods instead.")]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void AddChangeFootnotesPositionCommand(FootnotesPosition footnotesPosition)
        {
            // The command context is built now, bound to Document as it is at this moment, while
            // the command itself runs later.
            ChangeDocumentStylePropertyCommandContext<FootnotesPosition> context
                = new ChangeDocumentStylePropertyCommandContext<FootnotesPosition>(this.Document, footnotesPosition);
            this.pendingActions.Add(() =>
            {
                DocumentCommands.ChangeDocumentFootnotesPosition.Execute(context);
            });
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.EndnotesPosition">endnotes position</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="endnotesPosition">The endnotes position.</param>
        [Browsable( false )]
        [Obsolete("Use DocumentEditor methods instead.")]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void AddChangeEndnotesPositionCommand(EndnotesPosition endnotesPosition)
        {
            ChangeDocumentStylePropertyCommandContext<EndnotesPosition> context
                = new ChangeDocumentStylePropertyCommandContext<EndnotesPosition>(this.Document, endnotesPosition);
            this.pendingActions.Add(() =>
            {
                DocumentCommands.ChangeDocumentEndnotesPosition.Execute(context);
            });
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.FootnotesFirstNumber">footnotes starting number</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="firstNumber">The first number.</param>
        /// <param name="applyType">The context of the change - current sections or whole document.</param>
        [Obsolete("Use DocumentEditor methods instead.")]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void AddFootnotesFirstNumberCommand( int firstNumber, ApplyType applyType )
        {
            // Only these two ApplyType values queue anything; for any other value the method adds
            // nothing.
            if( applyType == ApplyType.WholeDocument )
            {
                ChangeDocumentStylePropertyCommandContext<int> context
                    = new ChangeDocumentStylePropertyCommandContext<int>( this.Document, firstNumber );
                this.pendingActions.Add( () =>
                {
                    DocumentCommands.ChangeDocumentFootnotesFirstNumber.Execute( context );
                } );
            }
            else if( applyType == ApplyType.CurrentSections )
            {
                ChangeSectionStylePropertyCommandContext<int> context
                    = new ChangeSectionStylePropertyCommandContext<int>( this.Document, firstNumber );
                this.pendingActions.Add( () =>
                {
                    DocumentCommands.ChangeSectionFootnotesFirstNumber.Execute( context );
                } );
            }
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.FootnotesNumberingFormat">footnotes numbering format</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="listNumberingFormat">The list numbering format.</param>
        /// <param name="applyType">The context of the change - current sections or whole document.</param>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Obsolete("Use DocumentEditor methods instead.")]
        public void AddFootnotesNumberingFormatCommand(ListNumberingFormat listNumberingFormat, ApplyType applyType)
        {
            // For an ApplyType other than these two values, nothing is queued.
            if( applyType == ApplyType.WholeDocument )
            {
                ChangeDocumentStylePropertyCommandContext<ListNumberingFormat> context
                    = new ChangeDocumentStylePropertyCommandContext<ListNumberingFormat>(this.Document, listNumberingFormat);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeDocumentFootnotesNumberingFormat.Execute(context);
                });
            }
            else if( applyType == ApplyType.CurrentSections )
            {
                ChangeSectionStylePropertyCommandContext<ListNumberingFormat> context
                = new ChangeSectionStylePropertyCommandContext<ListNumberingFormat>(this.Document, listNumberingFormat);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeSectionFootnotesNumberingFormat.Execute(context);
                } );
            }
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.FootnotesNumberingRestartType">footnotes numbering restart type</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="numberingRestartType">The numbering restart type.</param>
        /// <param name="applyType">The context of the change - current sections or whole document.</param>
        [Obsolete("Use DocumentEditor methods instead.")]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void AddFootnotesNumberingRestartTypeCommand(NumberingRestartType numberingRestartType, ApplyType applyType)
        {
            // For an ApplyType other than these two values, nothing is queued.
            if( applyType == ApplyType.WholeDocument )
            {
                ChangeDocumentStylePropertyCommandContext<NumberingRestartType> context
                    = new ChangeDocumentStylePropertyCommandContext<NumberingRestartType>(this.Document, numberingRestartType);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeDocumentFootnotesNumberingRestartType.Execute(context);
                });
            }
            else if( applyType == ApplyType.CurrentSections )
            {
                ChangeSectionStylePropertyCommandContext<NumberingRestartType> context
                    = new ChangeSectionStylePropertyCommandContext<NumberingRestartType>( this.Document, numberingRestartType );
                this.pendingActions.Add( () =>
                {
                    DocumentCommands.ChangeSectionFootnotesNumberingRestartType.Execute( context );
                } );
            }
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.EndnotesFirstNumber">endnotes starting number</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="firstNumber">The first number.</param>
        /// <param name="applyType">The context of the change - current sections or whole document.</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Obsolete("Use DocumentEditor methods instead.")]
        [Browsable( false )]
        public void AddEndnotesFirstNumberCommand(int firstNumber, ApplyType applyType)
        {
            // For an ApplyType other than these two values, nothing is queued.
            if( applyType == ApplyType.WholeDocument )
            {
                ChangeDocumentStylePropertyCommandContext<int> context
                    = new ChangeDocumentStylePropertyCommandContext<int>(this.Document, firstNumber);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeDocumentEndnotesFirstNumber.Execute(context);
                });
            }
            else if( applyType == ApplyType.CurrentSections )
            {
                ChangeSectionStylePropertyCommandContext<int> context
                    = new ChangeSectionStylePropertyCommandContext<int>(this.Document, firstNumber);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeSectionEndnotesFirstNumber.Execute(context);
                });
            }
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.EndnotesNumberingFormat">endnotes numbering format</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="listNumberingFormat">The list numbering format.</param>
        /// <param name="applyType">The context of the change - current sections or whole document.</param>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Obsolete("Use DocumentEditor methods instead.")]
        public void AddEndnotesNumberingFormatCommand(ListNumberingFormat listNumberingFormat, ApplyType applyType)
        {
            // For an ApplyType other than these two values, nothing is queued.
            if( applyType == ApplyType.WholeDocument )
            {
                ChangeDocumentStylePropertyCommandContext<ListNumberingFormat> context
                    = new ChangeDocumentStylePropertyCommandContext<ListNumberingFormat>(this.Document, listNumberingFormat);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeDocumentEndnotesNumberingFormat.Execute(context);
                });
            }
            else if( applyType == ApplyType.CurrentSections )
            {
                ChangeSectionStylePropertyCommandContext<ListNumberingFormat> context
                    = new ChangeSectionStylePropertyCommandContext<ListNumberingFormat>(this.Document, listNumberingFormat);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeSectionEndnotesNumberingFormat.Execute(context);
                });
            }
        }

        /// <summary>
        /// Adds a style property modification command for <see cref="DocumentStyle.EndnotesNumberingRestartType">endnotes numbering restart type</see> 
        /// which to be executed after user has confirmed the dialog.
        /// </summary>
        /// <param name="numberingRestartType">The numbering restart type.</param>
        /// <param name="applyType">The context of the change - current sections or whole document.</param>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Obsolete("Use DocumentEditor methods instead.")]
        public void AddEndnotesNumberingRestartTypeCommand(NumberingRestartType numberingRestartType, ApplyType applyType)
        {
            // For an ApplyType other than these two values, nothing is queued.
            if( applyType == ApplyType.WholeDocument )
            {
                ChangeDocumentStylePropertyCommandContext<NumberingRestartType> context
                    = new ChangeDocumentStylePropertyCommandContext<NumberingRestartType>(this.Document, numberingRestartType);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeDocumentEndnotesNumberingRestartType.Execute(context);
                });
            }
            else if( applyType == ApplyType.CurrentSections )
            {
                ChangeSectionStylePropertyCommandContext<NumberingRestartType> context
                    = new ChangeSectionStylePropertyCommandContext<NumberingRestartType>(this.Document, numberingRestartType);
                this.pendingActions.Add(() =>
                {
                    DocumentCommands.ChangeSectionEndnotesNumberingRestartType.Execute(context);
                });
            }
        }

        /// <summary>
        /// Iterates through all the commands in the pending commands' list and executes them. The performed actions are marked as atomic.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Obsolete("Use DocumentEditor methods instead.")]
        [Browsable( false )]
        public void ExecuteCommands()
        {
            if (!this.hasExecutedActions)
            {
                // Every queued action sits in one undo group, so a single undo reverts the whole
                // confirmed dialog. An empty queue still opens and closes the group.
                using (UndoGroupScope c = new UndoGroupScope(this.Document, LocalizationManager.GetString("Documents_Commands_FootnoteCommand_Name")))
                {
                    foreach (var action in this.pendingActions)
                    {
                        action();
                    }
                }
                // This is set only after every action has returned; if an action throws, the flag
                // stays false and a later call runs the whole list again.
                this.hasExecutedActions = true;
            }
            else
            {
                // A second call throws instead of running the queued actions again.
                throw new InvalidOperationException("Commands already executed.");
            }
        }

        #endregion

        #region Nested Structures

        ///<summary>
        /// Represents the target of the properties' change.
        ///</summary>
        public enum ApplyType
        {
            ///<summary>
            /// Applies to the whole document.
            ///</summary>
            WholeDocument,
            ///<summary>
            /// Applies to all the selected sections.
            ///</summary>
            CurrentSections
        }

        #endregion
    }
}
