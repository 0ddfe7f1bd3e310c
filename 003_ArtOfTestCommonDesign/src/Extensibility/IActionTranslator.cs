using ArtOfTest.Common.BackCompat;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Implement this interface to allow custom command translation (turning captured command information into a BaseDescriptor
	/// for a sentence step.
	/// </summary>
	public interface IActionTranslator
	{
		/// <summary>
		/// Return true if this class translated the passed in captured command into a
		/// BaseDescriptor. If this method returns false, the base translator will be used to create the 
		/// sentence step type.
		/// </summary>
		/// <param name="translatorLocatorElement">The element that was used in TranslateElement. Use this as a context to
		///     create the descriptor.
		/// </param>
		/// <param name="command">The captured command that needs to be translated</param>
		/// <param name="recordedDescriptor">The output BaseDescriptor descriptor to use.</param>
		/// <returns>Return true if this class translated the passed in captured command into a
		///     BaseDescriptor. 
		///     </returns>
		bool TranslateCommand(ITargetElement translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor);

	}

}
