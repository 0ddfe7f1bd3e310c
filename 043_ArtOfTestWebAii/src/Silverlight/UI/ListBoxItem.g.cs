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
	/// An automation element that wraps a ListBoxItem instance
	///</summary>
	public class ListBoxItem : ContentControl, global::ArtOfTest.WebAii.Controls.Xaml.IListBoxItem 
	{
			
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public ListBoxItem() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsSelected. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsSelected {get{return (bool)GetProperty(IsSelectedProperty);}set{SetProperty(IsSelectedProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.ListBoxItem, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsSelected. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));	
		#endregion	
	}
}
