using System;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Encapsulates a RadNumericTextBox client control
	/// </summary>
	public class RadNumericTextBox : RadInput
	{
		#region Fields

		private HtmlAnchor spinUp;
		private HtmlAnchor spinDown;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Returns whether the current text of the RadNumericTextBox is negative number
		/// </summary>
		public bool IsNegative
		{
			get 
			{
				return this.CallMethod<bool>("isNegative()"); 
			}
		}

		/// <summary>
		/// Returns whether the spin buttons are enabled for the RadNumericTextBox
		/// </summary>
		public bool ShowSpinButtons
		{
			get 
			{
				return this.CallMethod<bool>("get_showSpinButtons()"); 
			}
		}

		/// <summary>
		/// Gets or sets the max value of the RadNumericTextBox
		/// </summary>
		public double MaxValue
		{
			get 
			{
				// The client writes the number with a dot as the decimal separator, so it is
				// parsed with the invariant culture.
				return double.Parse(this.CallMethod<string>("get_maxValue()"), CultureInfo.InvariantCulture); 
			}
			set
			{
				// The value is formatted with the invariant culture, so it is always written with a
				// dot as the decimal separator.
				this.CallMethod<string>(string.Format(CultureInfo.InvariantCulture, "set_maxValue('{0}')", value)); 
			}
		}

		/// <summary>
		/// Gets or sets the min value of the RadNumericTextBox
		/// </summary>
		public double MinValue
		{
			get
			{
				return double.Parse(this.CallMethod<string>("get_minValue();"), CultureInfo.InvariantCulture);
			}
			set
			{
				this.CallMethod<string>(string.Format(CultureInfo.InvariantCulture, "set_minValue('{0}')", value)); 
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Performs a spin up on the RadNumericTextBox
		/// </summary>
		public void SpinUpClick()
		{
			SpinButtonClick(spinUp);
		}

		/// <summary>
		/// Performs a spin down on the RadNumericTextBox
		/// </summary>
		public void SpinDownClick()
		{
			SpinButtonClick(spinDown);
		}

		/// <summary>
		/// Called by the framework when a control is wrapping an existing browser
		/// element; locates the spin buttons.
		/// </summary>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			// The spin anchors are located only when the base class identified a numeric box.
			// Otherwise they stay null and the spin clicks throw.
			if (this.InputType == RadInputControlType.NumericTextBox)
			{
				// The class must equal riUp exactly, not merely contain it.
				spinUp = this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=riUp"});
				spinDown = this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=riDown" });
			}
		}

		/// <summary>
		/// Internal Spin Button click
		/// </summary>
		/// <param name="spinButton">Reference to the spin button anchor</param>
		private static void SpinButtonClick(HtmlAnchor spinButton)
		{
			if (spinButton == null)
			{
				// A null anchor means no spin button was rendered or found.
				throw new InvalidOperationException("NumericTextBox spin buttons are not enabled!");
			}

			spinButton.MouseClick();
		} 

		#endregion Methods
	}
}
