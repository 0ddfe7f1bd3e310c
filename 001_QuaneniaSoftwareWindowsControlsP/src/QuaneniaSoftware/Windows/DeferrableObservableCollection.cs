using System.Collections.ObjectModel;

namespace QuaneniaSoftware.Windows {

	/// <summary>
	/// Represents the observable collection that the vendor's collections derive from.
	/// </summary>
	/// <typeparam name="T">The type of the items.</typeparam>
	/// <remarks>
	/// Its callers use only the <see cref="ObservableCollection{T}"/> members and the overridable
	/// item methods, so no member of its own is written.
	/// </remarks>
	public class DeferrableObservableCollection<T> : ObservableCollection<T> {
	}
}
