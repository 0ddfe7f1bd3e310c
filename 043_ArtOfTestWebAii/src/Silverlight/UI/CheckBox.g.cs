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
	/// An automation element that wraps a CheckBox instance
	///</summary>
	public class CheckBox : ToggleButton, global::ArtOfTest.WebAii.Controls.Xaml.ICheckBox 
	{
		public CheckBox() : base(){}

		/// <summary>
		/// Toggles the check box as a user does: a real mouse click on it (the check box step's and its
		/// generated code's click).
		/// </summary>
		public void SmartUserClick()
		{
			this.User.Click();
		}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.CheckBox, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
	}
	#endregion	
}
