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
	/// An automation element that wraps a TextBlock instance
	///</summary>
	public class TextBlock : SilverlightTestElement, global::ArtOfTest.WebAii.Controls.Xaml.ITextBlock 
	{
	
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Inlines. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type InlineCollection</returns>
		public ArtOfTest.WebAii.Controls.Xaml.Silverlight.InlineCollection Inlines {get{return (ArtOfTest.WebAii.Controls.Xaml.Silverlight.InlineCollection)GetProperty(InlinesProperty);}}
		
		/// <summary>
		/// Returns the visible text displayed by the textblock including 
		/// child collection
		/// </summary>
		/// <remarks>This member was added by the developer!</remarks>
		public string DisplayedText
		{
			get
			{
				return Reference.ManagedProxy.GetTextRecursive(Reference);
			}
		}
		public TextBlock() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: FontSize. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double FontSize {get{return (double)GetProperty(FontSizeProperty);}set{SetProperty(FontSizeProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Foreground. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type Brush</returns>
		public Brush Foreground {get{return (Brush)GetProperty(ForegroundProperty);}set{SetProperty(ForegroundProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: TextWrapping. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type TextWrapping</returns>
		public TextWrapping TextWrapping {get{return (TextWrapping)GetProperty(TextWrappingProperty);}set{SetProperty(TextWrappingProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: TextTrimming. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type TextTrimming</returns>
		public TextTrimming TextTrimming {get{return (TextTrimming)GetProperty(TextTrimmingProperty);}set{SetProperty(TextTrimmingProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: TextAlignment. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type TextAlignment</returns>
		public TextAlignment TextAlignment {get{return (TextAlignment)GetProperty(TextAlignmentProperty);}set{SetProperty(TextAlignmentProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Text. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.String</returns>
		public string Text {get{return (string)GetProperty(TextProperty);}set{SetProperty(TextProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Padding. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type Thickness</returns>
		public Thickness Padding {get{return (Thickness)GetProperty(PaddingProperty);}set{SetProperty(PaddingProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: LineHeight. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Double</returns>
		public double LineHeight {get{return (double)GetProperty(LineHeightProperty);}set{SetProperty(LineHeightProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: LineStackingStrategy. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type LineStackingStrategy</returns>
		public LineStackingStrategy LineStackingStrategy {get{return (LineStackingStrategy)GetProperty(LineStackingStrategyProperty);}set{SetProperty(LineStackingStrategyProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: FontFamily. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Windows.Media.FontFamily</returns>
		public System.Windows.Media.FontFamily FontFamily {get{return new System.Windows.Media.FontFamily((string)GetProperty(FontFamilyProperty));}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: FontStretch. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Windows.FontStretch</returns>
		public System.Windows.FontStretch FontStretch {get{return (System.Windows.FontStretch)new System.Windows.FontStretchConverter().ConvertFrom(GetProperty(FontStretchProperty));}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: FontStyle. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Windows.FontStyle</returns>
		public System.Windows.FontStyle FontStyle {get{return (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFrom(GetProperty(FontStyleProperty));}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: FontWeight. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Windows.FontWeight</returns>
		public System.Windows.FontWeight FontWeight {get{return (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFrom(GetProperty(FontWeightProperty));}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.TextBlock, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Inlines. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty InlinesProperty = new AutomationProperty("Inlines", typeof(ArtOfTest.WebAii.Controls.Xaml.Silverlight.InlineCollection));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: FontSize. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty FontSizeProperty = new AutomationProperty("FontSize", typeof(double));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Foreground. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(Brush));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: TextWrapping. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty TextWrappingProperty = new AutomationProperty("TextWrapping", typeof(TextWrapping));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: TextTrimming. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty TextTrimmingProperty = new AutomationProperty("TextTrimming", typeof(TextTrimming));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: TextAlignment. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty TextAlignmentProperty = new AutomationProperty("TextAlignment", typeof(TextAlignment));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Text. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(string));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Padding. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty PaddingProperty = new AutomationProperty("Padding", typeof(Thickness));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: LineHeight. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty LineHeightProperty = new AutomationProperty("LineHeight", typeof(double));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: LineStackingStrategy. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty LineStackingStrategyProperty = new AutomationProperty("LineStackingStrategy", typeof(LineStackingStrategy));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: FontFamily. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty FontFamilyProperty = new AutomationProperty("FontFamily", typeof(string));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: FontStretch. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty FontStretchProperty = new AutomationProperty("FontStretch", typeof(string));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: FontStyle. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty FontStyleProperty = new AutomationProperty("FontStyle", typeof(string));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: FontWeight. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty FontWeightProperty = new AutomationProperty("FontWeight", typeof(string));	
		#endregion	
	}
}
