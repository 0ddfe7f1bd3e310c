using System.Collections.Generic;

namespace ArtOfTest.Common.Design.Exceptions
{
	/// <summary>
	/// This interface can be used to extract data provider
	/// out of additional data objects
	/// </summary>
	public interface IErrorDataProvider
	{
		/// <summary>
		/// Returns a generic dictionates friendly name -> value
		/// </summary>
		/// <param name="key">the name (key)</param>
		/// <returns></returns>
		object Get(string key);

		/// <summary>
		/// Returns a generic dictionates friendly name -> value
		/// </summary>
		/// <param name="key">the name (key)</param>
		T Get<T>(string key);

		/// <summary>
		/// returns all the keys/names
		/// </summary>
		IList<string> Keys { get; }

		/// <summary>
		/// set the key-> value in the dictionary
		/// </summary>
		void Set(string key, object value);

		/// <summary>
		/// returns a generic dictionates friendly name -> value
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		object this[string key] { get; set; }
	}
}
