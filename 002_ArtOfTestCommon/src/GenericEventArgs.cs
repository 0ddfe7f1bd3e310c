using System;

namespace ArtOfTest.Common
{
	/// <summary>
	/// Use this class for any event that takes in a single item as an event 
	/// argument.  Inherit from this class if you have a requirement to handle
	/// events of different types from a common base.
	/// </summary>
	/// <seealso cref="EventArgs"/>
	public class GenericEventArgs<T> : EventArgs
	{
		private T _value;

		/// <summary>
		/// The value is stored as given; a null reference is accepted.
		/// </summary>
		public GenericEventArgs(T value)
		{
			_value = value;
		}

		/// <summary>
		/// The type of the value.
		/// </summary>
		public T Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// Gives results in the format "{YYY}" where YYY is the string version of
		/// the value. 
		/// </summary>
		public override string ToString()
		{
			// Braces are doubled to escape them in the format string, so a value of 5 renders as
			// "{5}"; a null value renders as "{}".
			return string.Format("{{{0}}}", Value);
		}
	}
}
