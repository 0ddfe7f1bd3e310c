using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.Primitives.ToggleButton.
	/// </summary>
	public class ToggleButton : ButtonBase, IToggleButton
	{

		#region constructor & members
	
		public ToggleButton()
		{

		}

		/// <summary>
		/// Nullable because a three-state button reports null for its indeterminate state; casting
		/// the result to plain bool would throw on that state.
		/// </summary>
		public static AutomationProperty IsCheckedProperty = new AutomationProperty("IsChecked", typeof(bool?));

		/// <summary>
		/// Gets or sets a value indicating the IsChecked of the element.
		/// </summary> 
		public bool? IsChecked
		{
			get { return (bool?)this.GetProperty(IsCheckedProperty); }
			set { this.SetProperty(IsCheckedProperty, value); }
		}


		public static AutomationProperty IsThreeStateProperty = new AutomationProperty("IsThreeState", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the IsThreeState of the element.
		/// </summary> 
		public bool IsThreeState
		{
			get { return (bool)this.GetProperty(IsThreeStateProperty); }
			set { this.SetProperty(IsThreeStateProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			return "System.Windows.Controls.Primitives.ToggleButton, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

		#endregion
		
		/// <summary>
		/// Looked up by name in the control's visual tree on every read, so a template without a
		/// part named "CheckIcon" yields null and Toggle falls back to clicking the button itself.
		/// </summary>
		public virtual FrameworkElement CheckIcon
		{
			get { return XamlControlHelper.FindElementByName(this, "CheckIcon"); }
		}

		/// <summary>
		/// Both Check and UnCheck pass the wanted end state to the helper rather than toggling, so
		/// repeating a call is meant to leave the state unchanged.
		/// </summary>
		public void Check(bool simulateRealUser)
		{
			XamlControlHelper.CheckToggleButton(this, simulateRealUser, true);
		}

		public void UnCheck(bool simulateRealUser)
		{
			XamlControlHelper.CheckToggleButton(this, simulateRealUser, false);
		}

		public void Toggle()
		{
			FrameworkElement icon = this.CheckIcon;
			// The icon is clicked only when it is both found and computed visible; a collapsed or
			// hidden icon would not take a real mouse click, so the button itself is clicked
			// instead.
			if(icon != null && icon.ComputedVisibility == Visibility.Visible)
			{
				// Icon is visible, press the icon.
				icon.User.Click();
			}
			else
			{
				// Normal toggle button
				this.User.Click();
			}
		}

	}
}
