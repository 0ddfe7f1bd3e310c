/*
 * Models WPF's FormatConvertedBitmap as a BitmapSource described by its source bitmap, target
 * PixelFormat, BitmapPalette and alpha threshold. Each value passes through the base GetProperty
 * and SetProperty calls under its own static descriptor. DataContract serialization reads and
 * writes them through these accessors.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class FormatConvertedBitmap: BitmapSource
	{

		#region Constructors (1)

		public FormatConvertedBitmap() : base() { }

		#endregion Constructors
		#region Properties (4)

		public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(BitmapSource));
		[DataMember]
		public BitmapSource Source
		{
			get { return (BitmapSource)GetProperty(SourceProperty); }
			set { SetProperty(SourceProperty, value); }
		}

		public static AutomationProperty DestinationFormatProperty = new AutomationProperty("DestinationFormat", typeof(PixelFormat));
		[DataMember]
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.PixelFormat DestinationFormat
		{
			get { return (ArtOfTest.WebAii.Controls.Xaml.Wpf.PixelFormat)GetProperty(DestinationFormatProperty); }
			set { SetProperty(DestinationFormatProperty, value); }
		}

		/// <summary>
		/// Typed as the local BitmapPalette wrapper, which declares no properties beyond what its
		/// base provides.
		/// </summary>
		public static AutomationProperty DestinationPaletteProperty = new AutomationProperty("DestinationPalette", typeof(BitmapPalette));
		[DataMember]
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapPalette DestinationPalette
		{
			get { return (ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapPalette)GetProperty(DestinationPaletteProperty); }
			set { SetProperty(DestinationPaletteProperty, value); }
		}

		/// <summary>
		/// The descriptor names typeof(double) while the property uses the Double alias; both are
		/// System.Double. The getter unboxes, so a stored float or int throws InvalidCastException
		/// rather than widening.
		/// </summary>
		public static AutomationProperty AlphaThresholdProperty = new AutomationProperty("AlphaThreshold", typeof(double));
		[DataMember]
		public Double AlphaThreshold
		{
			get { return (double)GetProperty(AlphaThresholdProperty); }
			set { SetProperty(AlphaThresholdProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Imaging.FormatConvertedBitmap, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
