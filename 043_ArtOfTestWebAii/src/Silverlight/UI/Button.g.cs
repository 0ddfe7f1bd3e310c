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
	/// An automation element that wraps a Button instance
	///</summary>
	public class Button : ButtonBase, global::ArtOfTest.WebAii.Controls.Xaml.IButton 
	{
	
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public Button() : base(){}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.Button, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
		#endregion	
	}
}
