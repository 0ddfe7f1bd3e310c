/*
 * Offers a quick verification of the visibility of a ribbon bar's help button. Initialize has to
 * come first: it reads ComputedVisibility from the help button of the current element and records
 * it with the radribbonbar tag. GetTask then builds a visibility verification on the path
 * HelpButtonElement.ComputedVisibility, with the captured value as the expected one.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
	using ArtOfTest.WebAii.Design.Execution;
	using ArtOfTest.Common.Design.Extensibility.Descriptors;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Design.Translation.Silverlight;
	using Telerik.WebAii.Controls.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml.Common;

	public class RibbonHelpButtonVisibilityQuickTask : RadControlPropertyQuickTask
	{
		protected override string PropertyDescription
		{
			get { return "help button visibility"; }
		}

		public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
		{
            // The property path string must match the member chain that Initialize reads, so that
            // the expected value and the checked value describe the same property.
            return new RibbonVisibilityPropertyVerification(ControlElement, Value,
                                                           "HelpButtonElement.ComputedVisibility",
                                                           PropertyDescription);
		}

		public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
		{
			// A direct cast, so an element of another type throws instead of returning false.
			FrameworkElement element = ((FrameworkElement)currentElement);

			// Captures the visibility at the moment the task is built, and this becomes the
			// expected value.
			Visibility value =
				element.CastAs<IRadRibbonBar>().HelpButtonElement.ComputedVisibility;

			Initialize("radribbonbar", element, value);

			return true;
		}
	}
}
