/*
 * Offers a quick is-or-is-not verification of whether a ribbon bar is minimized. Initialize must
 * run before GetTask: it reads IsMinimized from the element and stores it with the radribbonbar
 * tag. GetTask wraps that stored boolean in a verification on the IsMinimized property.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Design.Execution;
	using ArtOfTest.Common.Design.Extensibility.Descriptors;

	using ArtOfTest.WebAii.Design.Translation.Silverlight;
	using Telerik.WebAii.Controls.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml.Common;

	using ArtOfTest.WebAii.Silverlight;

	public class RibbonIsMinimizedQuickTask : RadControlIsOrIsNotQuickTask
	{
		protected override string PropertyDescription
		{
			// Fills the is or is not wording in the verification sentence.
			get { return "minimized"; }
		}

		public override AutomationDescriptor GetTask()
		{
			return new RibbonIsOrIsNotVerification(ControlElement, Value,
                                                   "IsMinimized", PropertyDescription);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			// A direct cast, so a non-FrameworkElement target throws.
			FrameworkElement element = ((FrameworkElement)currentElement);

			// For a minimized ribbon, this captures true, and the resulting verification expects
			// it to stay minimized.
			bool value =
				element.CastAs<IRadRibbonBar>().IsMinimized;

			Initialize("radribbonbar", element, value);

			return true;
		}
	}
}
