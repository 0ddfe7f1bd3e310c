/*
 * Marks a class for MEF export under the IAddNewBibliographicSourceDialog contract. Because of
 * MetadataAttribute, IsDefault is published as export metadata, so an importer can see whether the
 * export is the built-in dialog. The internal subclass sets it to true and the public subclass
 * sets it to false.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.BibliographicReferences;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public abstract class AddNewBibliographicSourceDialogAttribute : ExportAttribute
    {
        public AddNewBibliographicSourceDialogAttribute()
            : base(typeof(IAddNewBibliographicSourceDialog))
        {

        }

        /// <summary>
        /// Only subclasses can assign this, and each of the two shown does so once in its
        /// constructor.
        /// </summary>
        public bool IsDefault { get; protected set; }
    }

    internal class DefaultAddNewBibliographicSourceDialogAttribute : AddNewBibliographicSourceDialogAttribute
    {
        public DefaultAddNewBibliographicSourceDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

    public class CustomAddNewBibliographicSourceDialogAttribute : AddNewBibliographicSourceDialogAttribute
    {
        public CustomAddNewBibliographicSourceDialogAttribute()
        {
            this.IsDefault = false;
        }
    }
}
