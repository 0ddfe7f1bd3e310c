using System.ComponentModel;

namespace Telerik.Windows.Controls {
    /// <summary>
    /// Provides base class for transient-classes.
    /// </summary>
    /// <typeparam name="T">The type of the instance that should be copied.</typeparam>
    public abstract class EditableObjectBase<T> : ViewModelBase, System.ComponentModel.IEditableObject, ICopyable<T> where T : class {

        /// <summary>
        /// Returns a copy of the current object.
        /// </summary>
        /// <returns>A copy of the current object.</returns>
        public abstract T Copy();

        /// <summary>
        /// Copies the values of specified object and sets them to the current.
        /// </summary>
        /// <param name="other">The object from where the values are copied.</param>
        public abstract void CopyFrom(T other);

        /// <summary>
        /// Gets or sets the backup object.
        /// </summary>
        /// <value>The backup object.</value>
        protected T Backup {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the object is in edit mode or not.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the instance is in edit mode; otherwise, <c>false</c>.
        /// </value>
        protected bool IsEditing {
            get;
            set;
        }

        #region IEditableObject implementation

        /// <summary>
        /// Repeated BeginEdit calls while editing are ignored, so the first backup is kept.
        /// </summary>
        void IEditableObject.BeginEdit() {
            if (!this.IsEditing) {
                this.OnBeginEdit();

                // The backup is taken after OnBeginEdit, so any changes that hook makes are
                // included in it.
                this.Backup = this.Copy();
                this.IsEditing = true;
            }
        }

        void IEditableObject.CancelEdit() {
            // CancelEdit only drops the backup and leaves editing mode; any restoring has to
            // happen in OnCancelEdit.
            OnCancelEdit();
            this.IsEditing = false;
            this.Backup = default(T);
        }

        void IEditableObject.EndEdit() {
            if (this.IsEditing) {
                this.OnEndEdit();

                this.IsEditing = false;
                // EndEdit copies the backup back into this object, so the backup must hold the
                // values to keep when the edit ends.
                this.CopyFrom(this.Backup);
            }

            // The backup is cleared even when EndEdit is called outside an edit.
            this.Backup = default(T);
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Called when edit operation starts.
        /// </summary>
        protected virtual void OnBeginEdit() {
        }

        /// <summary>
        /// Called when edit operation has been completed.
        /// </summary>
        protected virtual void OnEndEdit() {
        }

        /// <summary>
        /// Called when edit operation is being canceled.
        /// </summary>
        protected virtual void OnCancelEdit() {
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event. Sends a notification to the subscribers that a property is changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void OnPropertyChanged(string propertyName) {
            // Change notifications are suppressed while editing.
            if (!this.IsEditing) {
                base.OnPropertyChanged(propertyName);
            }
        }

        #endregion

        /// <summary>
        /// Returns the local or back uped instance.
        /// </summary>
        protected P Storage<P>() where P : T {
            if (!this.IsEditing) {
                // Outside an edit the object itself is storage; during an edit reads and writes go
                // to the backup. P must match the runtime type of both, or the cast throws.
                return (P)(object)this;
            }

            return (P)(object)this.Backup;
        }
    }
}
