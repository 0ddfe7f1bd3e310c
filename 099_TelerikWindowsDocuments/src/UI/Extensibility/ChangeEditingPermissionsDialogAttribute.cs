/*
 * Marks a class for MEF export under the IChangeEditingPermissionsDialog contract, and
 * MetadataAttribute makes IsDefault available as export metadata. The public Custom subclass sets
 * it to false and the internal sealed Default subclass sets it to true. AllowMultiple = false
 * allows only one such attribute per class.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class ChangeEditingPermissionsDialogAttribute : ExportAttribute
    {
        public ChangeEditingPermissionsDialogAttribute()
            : base(typeof(IChangeEditingPermissionsDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomChangeEditingPermissionsDialogAttribute : ChangeEditingPermissionsDialogAttribute
    {
        public CustomChangeEditingPermissionsDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultChangeEditingPermissionsDialogAttribute : ChangeEditingPermissionsDialogAttribute
    {
        public DefaultChangeEditingPermissionsDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

}
