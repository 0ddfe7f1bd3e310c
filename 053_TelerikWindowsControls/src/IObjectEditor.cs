using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines common object editing (restart edit, commit and cancel edit, remove).
    /// </summary>
    /// <typeparam name="T">The object to be editted</typeparam>
    public interface IObjectEditor<T>
    {
        /// <summary>
        /// Gets the edited item.
        /// </summary>
        T EditedItem { get; }

        /// <summary>
        /// Starts edit operation.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the edit operation fits all requirements to begin or we are already in edit mode. Otherwise false.</returns>
        bool BeginEdit(T item);

        /// <summary>
        /// Removes the specified item. Should also cancel the edit operation.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True of the edit operation fits all requirements to remove.</returns>
        bool Remove(T item);

        /// <summary>
        /// Tries to commit the <see cref="IObjectEditor&lt;T&gt;.EditedItem"/>. <see cref="IObjectEditor&lt;T&gt;.EditedItem"/> is null after completing the operation.
        /// </summary>
        /// <returns>True if the operation is succesfully executed, or there is nothing to edit or we are not in edit mode. False if the <see cref="IObjectEditor&lt;T&gt;.EditedItem"/> is not valid, or the changes could not be committed.</returns>
        bool Commit();

        /// <summary>
        /// Cancels the <see cref="IObjectEditor&lt;T&gt;.EditedItem"/>. <see cref="IObjectEditor&lt;T&gt;.EditedItem"/> is null after completing the operation.
        /// </summary>
        /// <returns>True if the operation is succesfully executed, or there is nothing to edit or we are not in edit mode. False if the operation could not be cancelled.</returns>
        bool Cancel();

        /// <summary>
        /// Gets the object instance that is used to perform the edit.
        /// </summary>
        /// <remarks>
        /// This method is used by derived classes to dectect any type of editable occurrences. Like RecurringAppointment that requires a special handling, when editing. 
        /// </remarks>
        /// <param name="item"></param>
        /// <returns></returns>
        IOccurrence GetItemToEdit(T item);
    }
}
