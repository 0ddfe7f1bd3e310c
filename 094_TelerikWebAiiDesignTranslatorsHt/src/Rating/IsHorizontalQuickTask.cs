/*
 * Records whether a rating control is laid out horizontally. Initialize reads the orientation once
 * from the live control and stores it in a field. DisplayMessage and GetTask both build their
 * output from that stored value, so Initialize must run before either of them is used.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Rating
{
	public class IsHorizontalQuickTask : RadControlIsOrIsNotQuickTask
	{		
		#region Fields
		/// <summary>
		/// Orientation read from the control during Initialize. It stays false until Initialize
		/// runs.
		/// </summary>
		bool isHorizontal;
		#endregion

		protected override string DisplayMessage
		{
			get
			{
                // With a horizontal rating this yields "orientation is horizontal."; otherwise it
                // yields "orientation is not horizontal.".
                return string.Format("orientation {0} horizontal.", isHorizontal ? "is" : "is not");
			}
		}

		public override AutomationDescriptor GetTask()
		{
            // The expected orientation passed to the verification is the one captured in
            // Initialize.
            return new IsHorizontalVerificationDescriptor(ControlElement, isHorizontal);
		}

		public override bool Initialize(
			ArtOfTest.Common.ITargetElement currentElement)
		{
			// Must run first, because the base call sets up ControlElement, which the cast below
			// uses.
			base.Initialize(currentElement);

			RadRating control = ControlElement.As<RadRating>();

            isHorizontal = control.IsHorizontal;

			// Returns true unconditionally once the orientation has been read, so this task is
			// offered for every element it is initialized with.
			return true;
		}
	}
}
