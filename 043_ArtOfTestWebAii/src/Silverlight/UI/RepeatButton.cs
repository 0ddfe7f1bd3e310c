using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	/// <summary>
	/// Represents a System.Windows.Controls.Primitives.RepeatButton.
	/// </summary>
	public class RepeatButton : ButtonBase, IRepeatButton
	{

		#region constructor & members
	
		public RepeatButton()
		{

		}

		/// <summary>
		/// Delay and Interval are ints as on the Silverlight control, where they count milliseconds
		/// before and between repeats.
		/// </summary>
		public static AutomationProperty DelayProperty = new AutomationProperty("Delay", typeof(int));

		/// <summary>
		/// Gets or sets a value indicating the Delay of the element.
		/// </summary> 
		public int Delay
		{
			get { return (int)this.GetProperty(DelayProperty); }
			set { this.SetProperty(DelayProperty, value); }
		}


		public static AutomationProperty IntervalProperty = new AutomationProperty("Interval", typeof(int));

		/// <summary>
		/// Gets or sets a value indicating the Interval of the element.
		/// </summary> 
		public int Interval
		{
			get { return (int)this.GetProperty(IntervalProperty); }
			set { this.SetProperty(IntervalProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			return "System.Windows.Controls.Primitives.RepeatButton, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

		#endregion

		public void UserPress(int holdTime)
		{
			((SilverlightApp)this.Application).Plugin.OwnerBrowser.Window.SetFocus();
			// holdTime is handed to the helper as given; the press repeats for as long as it is
			// held, at the control's Delay and Interval.
			XamlControlHelper.PressRepeatButton(this, holdTime);
		}
	}
}
