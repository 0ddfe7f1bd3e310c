/*
 * Quick task that captures a RadGrid pager's display text and offers to verify it.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
	public class PagerDisplayTextQuickTask : RadControlQuickTask
	{
		#region Protected Methods

		protected override string DisplayMessage
		{
			// Example: text "Page 1 of 5" gives: display text is 'Page 1 of 5'.
			get { return string.Format("display text is '{0}'.", text); }
		}
		#endregion

		#region IQuickTask Members

		public override bool Initialize(Element currentElement)
		{
			base.Initialize(currentElement, "RadGridPager");

			RadGridPagerHtmlControl  pager = currentElement.As<RadGridPagerHtmlControl>();
			
			text = pager.PagerDisplayText;

			// Returns false when the pager's display text is null or empty.
			return !string.IsNullOrEmpty(text);
		}

		public override AutomationDescriptor GetTask()
		{
			return new PagerDisplayTextVerificationDescriptor(ControlElement, text);
		}

		#endregion

		#region Private Members and Properties

		private string text;

		#endregion
	}
}
