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
	/// An automation element that wraps a Color instance. 
	/// Color is a datacontract type
	///</summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]	
	public class Color : AutomationObject<Color>, global::ArtOfTest.WebAii.Controls.Xaml.IColor 
	{
			
	
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: A. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Byte
		/// <para>Required DataMember as defined by the type ArtOfTest.WebAii.Controls.Xaml.IColor</para>
		/// </returns>
		[global::System.Runtime.Serialization.DataMemberAttribute()]					
		public virtual byte A {get{return (byte)GetProperty(AProperty);}set{SetProperty(AProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: R. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Byte
		/// <para>Required DataMember as defined by the type ArtOfTest.WebAii.Controls.Xaml.IColor</para>
		/// </returns>
		[global::System.Runtime.Serialization.DataMemberAttribute()]					
		public virtual byte R {get{return (byte)GetProperty(RProperty);}set{SetProperty(RProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: G. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Byte
		/// <para>Required DataMember as defined by the type ArtOfTest.WebAii.Controls.Xaml.IColor</para>
		/// </returns>
		[global::System.Runtime.Serialization.DataMemberAttribute()]					
		public virtual byte G {get{return (byte)GetProperty(GProperty);}set{SetProperty(GProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: B. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Byte
		/// <para>Required DataMember as defined by the type ArtOfTest.WebAii.Controls.Xaml.IColor</para>
		/// </returns>
		[global::System.Runtime.Serialization.DataMemberAttribute()]					
		public virtual byte B {get{return (byte)GetProperty(BProperty);}set{SetProperty(BProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			
			return "System.Windows.Media.Color, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
		public Color() : base(){}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: A. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty AProperty = new AutomationProperty("A", typeof(byte));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: R. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty RProperty = new AutomationProperty("R", typeof(byte));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: G. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty GProperty = new AutomationProperty("G", typeof(byte));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: B. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty BProperty = new AutomationProperty("B", typeof(byte));	
		#endregion	
	}
}
