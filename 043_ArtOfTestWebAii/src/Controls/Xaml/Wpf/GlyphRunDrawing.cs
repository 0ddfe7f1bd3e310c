/*
 * Models WPF's GlyphRunDrawing by pairing the local GlyphRun wrapper with a foreground Brush. Both
 * are serializable properties read and written through the base class under static descriptors.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class GlyphRunDrawing: Drawing
	{
		#region Constructors (1)

		public GlyphRunDrawing() : base() { }

		#endregion Constructors

		#region Properties (2)

		/// <summary>
		/// The property and its type share the name GlyphRun. Inside typeof the name resolves to
		/// the class, so the descriptor records the wrapper type rather than the property.
		/// </summary>
		public static AutomationProperty GlyphRunProperty = new AutomationProperty("GlyphRun", typeof(GlyphRun));
		[DataMember]
		public GlyphRun GlyphRun
		{
			get { return (GlyphRun)GetProperty(GlyphRunProperty); }
			set { SetProperty(GlyphRunProperty, value); }
		}

		public static AutomationProperty ForegroundBrushProperty = new AutomationProperty("ForegroundBrush", typeof(Brush));
		[DataMember]
		public Brush ForegroundBrush
		{
			get { return (Brush)GetProperty(ForegroundBrushProperty); }
			set { SetProperty(ForegroundBrushProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.GlyphRunDrawing, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
