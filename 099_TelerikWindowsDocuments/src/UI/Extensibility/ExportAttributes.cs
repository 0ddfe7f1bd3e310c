using System;
using System.ComponentModel.Composition;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Exports a Dialog to be used as a spell checking Dialog.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class SpellCheckingDialogAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpellCheckingDialogAttribute"/> class.
        /// </summary>
        public SpellCheckingDialogAttribute()
            : base(typeof(ISpellCheckingDialog))
        {
        }

        /// <summary>
        /// Gets a value indicating whether the dialog is default or custom.
        /// </summary>
        public bool IsDefault { get; protected set; }
    }

    /// <summary>
    /// Exports a custom spell checking Dialog.
    /// You can have multiple exported Dialogs but only one can be used at a time. 
    /// If you do not export a Dialog, the default Dialog will be used.
    /// </summary>
    public class CustomSpellCheckingDialogAttribute : SpellCheckingDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomSpellCheckingDialogAttribute"/> class.
        /// </summary>
        public CustomSpellCheckingDialogAttribute()
        {
            // False tells an importer that this is a user-supplied dialog, as opposed to the
            // built-in one.
            this.IsDefault = false;
        }
    }

    /// <summary>
    /// Export this Dialog instead of a custom spell checking Dialog.
    /// </summary>
    internal sealed class DefaultSpellCheckingDialogAttribute : SpellCheckingDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSpellCheckingDialogAttribute"/> class.
        /// </summary>
        public DefaultSpellCheckingDialogAttribute()
        {
            // Internal and sealed: only the built-in dialog can carry this marker.
            this.IsDefault = true;
        }
    }
}
