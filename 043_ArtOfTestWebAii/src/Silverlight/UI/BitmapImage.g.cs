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
	/// An automation element that wraps a BitmapImage instance. 
	/// BitmapImage is a datacontract type
	///</summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]	
	public class BitmapImage : BitmapSource 
	{
			
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: UriSource. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.String
		/// <para>Required DataMember as defined by the type ArtOfTest.WebAii.Silverlight.UI.BitmapImage</para>
		/// </returns>
		[global::System.Runtime.Serialization.DataMemberAttribute()]					
		public string UriSource {get{return (string)GetProperty(UriSourceProperty);}set{if(this.Reference.HostType == AutomationHostType.SilverlightApp) SetProperty(UriSourceProperty, value);}}
		public BitmapImage() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: CreateOptions. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type BitmapCreateOptions
		/// <para>Required DataMember as defined by the type ArtOfTest.WebAii.Silverlight.UI.BitmapImage</para>
		/// </returns>
		[global::System.Runtime.Serialization.DataMemberAttribute()]					
		public BitmapCreateOptions CreateOptions {get{return (BitmapCreateOptions)GetProperty(CreateOptionsProperty);}set{SetProperty(CreateOptionsProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			
			return "System.Windows.Media.Imaging.BitmapImage, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: UriSource. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty UriSourceProperty = new AutomationProperty("UriSource", typeof(string));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: CreateOptions. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty CreateOptionsProperty = new AutomationProperty("CreateOptions", typeof(BitmapCreateOptions));	
		#endregion	
	}
}
