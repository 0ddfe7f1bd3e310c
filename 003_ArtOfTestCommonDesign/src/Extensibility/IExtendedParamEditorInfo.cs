using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Allows for extended processing of sentence param editors
	/// </summary>
	public interface IExtendedParamEditorInfo
	{
		/// <summary>
		/// Allows the param editor to retrieve extended info about the current sentence
		/// from the overall sentence value store object. This is needed if you want to create
		/// a custom param editor that is sensitive to the current sentence itself.
		/// </summary>
		/// <param name="valueStore"></param>
		void GetExtendedEditorInfo(DescriptorValueStore valueStore);

		/// <summary>
		/// Called when a SentenceParam takes on a new value. Allows the editors to cahnge
		/// properties of the underlying descriptor according to the new data coming into the
		/// sentence param with the new type and value.
		/// </summary>
		/// <param name="param"></param>
		/// <param name="context"></param>
		void OnParameterChanged(SentenceParam param, Sentence context);

		/// <summary>
		/// Called when a sentence is loaded. Allows you to inspect the sentence
		/// settings of this editor to determine, which editors you may load
		/// when the form is first loaded.
		/// </summary>
		/// <param name="context"></param>
		void OnSentenceLoad(Sentence context);
	}
}
