using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.TestTemplates;
using Browser=ArtOfTest.WebAii.Core.Browser;

namespace ArtOfTest.WebAii.Silverlight.UI
{
	///<summary>
	/// An automation element that wraps a Slider instance
	///</summary>
	public class Slider : RangeBase, global::ArtOfTest.WebAii.Controls.Xaml.ISlider 
	{
			
		/// <summary>
		/// Sets the value of the slider
		/// </summary>
		/// <remarks>
		/// This member was added by the developer!
		/// </remarks>
		/// <param name="value">The value to set slider tp</param>
		public void SetValue(double value)
		{
			XamlControlHelper.SetSliderValue(this, value);
		}
					
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public Slider() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Orientation. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type Orientation</returns>
		public Orientation Orientation {get{return (Orientation)GetProperty(OrientationProperty);}set{SetProperty(OrientationProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsFocused. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsFocused {get{return (bool)GetProperty(IsFocusedProperty);}set{SetProperty(IsFocusedProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsDirectionReversed. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsDirectionReversed {get{return (bool)GetProperty(IsDirectionReversedProperty);}set{SetProperty(IsDirectionReversedProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.Slider, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Orientation. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty OrientationProperty = new AutomationProperty("Orientation", typeof(Orientation));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsFocused. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsDirectionReversed. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsDirectionReversedProperty = new AutomationProperty("IsDirectionReversed", typeof(bool));	
		#endregion	
	}
}
