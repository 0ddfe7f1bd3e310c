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
	#region Class Definition

	// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
	
	///<summary>
	/// An automation element that wraps a ChildWindow instance. 
	///</summary>
	public class ChildWindow : ContentControl 
	{
	
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Title. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.String</returns>
		public string Title {get{object value = GetProperty(TitleProperty);return value == null ? null : value.ToString();}set{SetProperty(TitleProperty,value);}}
		public ChildWindow() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: HasCloseButton. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool HasCloseButton {get{return (bool)GetProperty(HasCloseButtonProperty);}set{SetProperty(HasCloseButtonProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: OverlayBrush. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type Brush</returns>
		public Brush OverlayBrush {get{return (Brush)GetProperty(OverlayBrushProperty);}set{SetProperty(OverlayBrushProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: OverlayOpacity. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double OverlayOpacity {get{return (double)GetProperty(OverlayOpacityProperty);}set{SetProperty(OverlayOpacityProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.ChildWindow, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Title. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty TitleProperty = new AutomationProperty("Title", typeof(string));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: HasCloseButton. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty HasCloseButtonProperty = new AutomationProperty("HasCloseButton", typeof(bool));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: OverlayBrush. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty OverlayBrushProperty = new AutomationProperty("OverlayBrush", typeof(Brush));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: OverlayOpacity. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty OverlayOpacityProperty = new AutomationProperty("OverlayOpacity", typeof(double));	
		#endregion	
	}
}
