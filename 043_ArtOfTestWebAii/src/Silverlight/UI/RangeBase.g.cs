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
	/// An automation element that wraps a RangeBase instance
	///</summary>
	public class RangeBase : Control, global::ArtOfTest.WebAii.Controls.Xaml.IRangeBase 
	{
			
					
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public RangeBase() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Minimum. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double Minimum {get{return (double)GetProperty(MinimumProperty);}set{SetProperty(MinimumProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Maximum. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double Maximum {get{return (double)GetProperty(MaximumProperty);}set{SetProperty(MaximumProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: LargeChange. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double LargeChange {get{return (double)GetProperty(LargeChangeProperty);}set{SetProperty(LargeChangeProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: SmallChange. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double SmallChange {get{return (double)GetProperty(SmallChangeProperty);}set{SetProperty(SmallChangeProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Value. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double Value {get{return (double)GetProperty(ValueProperty);}set{SetProperty(ValueProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.Primitives.RangeBase, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Minimum. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty MinimumProperty = new AutomationProperty("Minimum", typeof(double));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Maximum. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty MaximumProperty = new AutomationProperty("Maximum", typeof(double));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: LargeChange. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty LargeChangeProperty = new AutomationProperty("LargeChange", typeof(double));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: SmallChange. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty SmallChangeProperty = new AutomationProperty("SmallChange", typeof(double));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Value. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty ValueProperty = new AutomationProperty("Value", typeof(double));	
		#endregion	
	}
}
